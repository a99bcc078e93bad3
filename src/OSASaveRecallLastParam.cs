/*
 * Restores the last-used parameter set from XML by matching each stored name to a parameter's save
 * title, and adds the OSA hardware-option check. Values are collected first and then applied in
 * parameter-array order, with after-delegates run only for IDs listed in m_CallDelegateParams.
 */
using System;
using System.Collections;
using System.Xml;
using AppMainPlatform;
using OsaClassLibrary;


namespace OsaDocument
{
	/// <summary>
	/// ƒQ[ƒgƒEƒFƒCSave/Recall
	/// </summary>
	public class OSASaveRecallLastParam	:	SaveRecallLastParam
	{
		#region –¼Ì
		#endregion

		#region •Ï
		// Document
		private OSADocument				m_OSADoc				=	null;
		
		// ³“Š	;	tÈŒÀ‚½ËÐ@‚Š©‚¿‚à‚³‚º
		private long[]					m_CallDelegateParams	=	new long[]{};

		#endregion

		#region ƒRƒ“ƒXƒgƒ‰ƒNƒ^EƒfƒXƒgƒ‰ƒNƒ^
		public OSASaveRecallLastParam(Platform platform,ParamBaseDoc[] Param,BaseAppInfo AppInfo) : base(platform, Param, AppInfo)
		{
			m_OSADoc	=	OSADocument.Instance();

			// Sorting keeps the array valid for the Array.BinarySearch calls in both
			// ReadParameters overloads.
			Array.Sort(m_CallDelegateParams);
		}

		#endregion

		#region ƒIƒ[ƒo[ƒ‰ƒCƒh
		protected override bool ReadParameters(XmlTextReader reader)
		{
			bool result = true;

			ParamBaseDoc[] paramBaseDocArray = m_OSADoc.SaParamArray;

			// Hashtable ƒZ[ƒu‚µ‚½’l‚ðƒŠƒXƒg‚É‚·‚é
			Hashtable ht = new Hashtable();
			// Collects Name and Value attributes until an end tag or the end of input, and a
			// repeated name keeps its last value. An element without a Name attribute gives a null
			// key, which the Hashtable indexer rejects with ArgumentNullException.
			while ((reader.NodeType != XmlNodeType.EndElement) && (result != false))
			{
				ht[reader.GetAttribute("Name")] = reader.GetAttribute("Value");
				result = reader.Read();
			}

			// ƒŠƒXƒg‚©‚çƒAƒvƒŠƒP[ƒVƒ‡ƒ“‚Ì—Ìˆæ‚É•œŽÀ‚·‚é
			string name = "";
			string value = "";
			// Values are applied in array order, not file order. Each recall is marked
			// NORMAL_RECALL only while it runs, and success is recorded in RecallParam. Stored
			// names that match no parameter are ignored.
			for(int i = 0; i < paramBaseDocArray.Length; ++i)
			{
				if(paramBaseDocArray[i] != null)
				{
					name = paramBaseDocArray[i].strSaveTitle;

					if(ht.Contains(name) == true)
					{
						paramBaseDocArray[i].PresetRecallState = ParamBase.PresetState.NORMAL_RECALL;
						value = (string)ht[name];
						if(paramBaseDocArray[i].RecallParameter(name, value) == false)
						{
							result =	false;
						}
						else
						{
							RecallParam[i] = true;
						}
						paramBaseDocArray[i].PresetRecallState = ParamBase.PresetState.OFF;

						// tÈŒÀ‚½ËÐ@‚Š©‚¿‚à‚³‚ºŽÀs
						if(Array.BinarySearch(m_CallDelegateParams, paramBaseDocArray[i].ID) >= 0)
						{	// ‚Ù‚ñÝ
							paramBaseDocArray[i].DoAfterDelegates();
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Handles a single node: the first parameter with a matching save title is recalled, and
		/// the search stops there.
		/// </summary>
		protected override bool ReadParameters(string aNodeName, string aNodeVal)
		{
			bool	result	=	true;

			ParamBaseDoc[] ParamArray = m_OSADoc.SaParamArray;
			for(int i = 0; i < ParamArray.Length; i++)
			{
				if(ParamArray[i] != null
					&& ParamArray[i].strSaveTitle.CompareTo(aNodeName) == 0)
				{
					ParamArray[i].PresetRecallState	=	ParamBase.PresetState.NORMAL_RECALL;			
					bool recallOk	=	ParamArray[i].RecallParameter(aNodeName, aNodeVal);

					if (!recallOk)
					{
						result	=	false;
					}
					else
					{
						RecallParam[i]	=	true;
					}

					ParamArray[i].PresetRecallState	=	ParamBase.PresetState.OFF;

					// tÈŒÀ‚½ËÐ@‚Š©‚¿‚à‚³‚ºŽÀs

					if(Array.BinarySearch(m_CallDelegateParams, ParamArray[i].ID) < 0)
					{	// E«Ý
						break;
					}

					ParamArray[i].DoAfterDelegates();

					break;
				}
			}

			return result;
		}

		protected override bool OnCheckHardOptionData(ArrayList HardOptData)
		{
			bool result = base.OnCheckHardOptionData(HardOptData);

			if (result)
			{
				result = m_OSADoc.CheckOsaHardOptionData(HardOptData);
			}

			return result;
			
		}
		#endregion
	}
}
