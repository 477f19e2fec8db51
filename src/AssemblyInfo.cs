using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

/// <summary>
/// Assembly-level information
/// </summary>
public static class AssemblyInfo
{
    private static Assembly asm = Assembly.GetExecutingAssembly();
    private static AssemblyName asmname = asm.GetName();
    
    
    private static AssemblyProductAttribute apra = 
        (AssemblyProductAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute));
    
    
    private static AssemblyCopyrightAttribute acra =
        (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCopyrightAttribute));
    
    
    private static AssemblyTrademarkAttribute atma = 
        (AssemblyTrademarkAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyTrademarkAttribute));
    
    
    public static string Product    { get { return apra.Product; } }
    public static string Copyright  { get { return acra.Copyright; } }
    public static string Trademark  { get { return atma.Trademark; } }

    public static System.Version AssemblyVersion
    {
        get { return asmname.Version; }
    }

    private static string[] asVersionParts = System.Windows.Forms.Application.ProductVersion.Split('.');
    
    public static string Version
    {
        get
        {
            return VersionMajor + "." + VersionMinor + "." + VersionBuild + "." + VersionRevision;
        }
    }
    
    public static string VersionMajor
    {
        get { return asVersionParts[0]; }
    }
    
    public static string VersionMinor
    {
        get { return asVersionParts[1]; }
    }

    // A three-part product version has no revision: it counts as 0.
    public static string VersionRevision
    {
        get { return asVersionParts.Length > 3 ? asVersionParts[3] : "0"; }
    }
    
    public static string VersionBuild
    {
        get { return asVersionParts[2]; }
    }

    public static string VersionMajorMinor
    {
        get { return VersionMajor + "." + VersionMinor; }
    }

    public static string VersionMajorMinorRevision
    {
        get { return VersionMajor + "." + VersionMinor + "." + VersionRevision; }
    }
}
