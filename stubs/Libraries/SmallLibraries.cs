// Stand-in for the small outside libraries the document files import (OsaCalcModule, OsaCalcData,
// Remlib, OsaBase, ClassLibrary, OSA, Device, CtrlTableOSA, CtrlTableAPP, CtrlTableCOMSYS,
// OsaTransferPageLib.Osa, OsaDnCntl, OsaClassLibrary.Util). The files import these namespaces; the
// members they call are declared here.

namespace OsaCalcModule
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace OsaCalcData
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Remlib
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace OsaBase
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace ClassLibrary
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace OSA
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Device
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace CtrlTableOSA
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace CtrlTableAPP
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace CtrlTableCOMSYS
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace OsaTransferPageLib.Osa
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace OsaDnCntl
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace OsaClassLibrary.Util
{
    /// <summary>Marks the namespace; the files import it.</summary>
    internal static class NamespaceMarker
    {
    }
}
