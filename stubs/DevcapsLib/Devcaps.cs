// SHAPE ONLY: to be replaced by the DevcapsLib stand-in.
using System;
using System.Collections.Generic;
namespace DevcapsLib
{
    public static class DevcapsParser
    {
        public static ManufacturingCapabilities Parse(string pathOrUrl) { throw new InvalidOperationException(); }
        public static void Write(ManufacturingCapabilities mc, string path) { }
    }
    public class ManufacturingCapabilities { public List<MediumBase> MediumList = new List<MediumBase>(); }
    public abstract class MediumBase { public SystemMedium SystemMedium; }
    public class SystemMediumDefaults : MediumBase { }
    public class Medium : MediumBase { public string Name; }
    public class SystemMedium { public BoundedMediumData BoundedMediumData; public SubstrateType SubstrateType; public SurfaceType SurfaceType; }
    public class BoundedMediumData { public decimal? Width; public decimal? Length; public int? MediumWeight; public string SubstrateSizeName; public int Creep; }
    public class SubstrateType { public string Enum; }
    public class SurfaceType { public string Enum; }
}
