// Stand-in for the maker's DevcapsLib, which cannot be had: reads and writes a press's substrate
// catalog (devcaps XML), written from the program's calls (FormSync, Device, MseriesPreferences).
using System;
using System.Collections.Generic;
using System.Xml;

namespace DevcapsLib
{
    /// <summary>
    /// A catalog is a ManufacturingCapabilities element holding a MediumList: first a
    /// SystemMediumDefaults, then the Medium elements (attribute Name). Each holds a SystemMedium
    /// with a BoundedMediumData (attributes SubstrateSizeName, Width and Length in mm,
    /// MediumWeight in gsm, Creep), a SubstrateType and a SurfaceType (attribute Enum). A value a
    /// medium leaves out is taken from the defaults, so the defaults give width, length and weight.
    /// </summary>
    public static class DevcapsParser
    {
        /// <summary>
        /// Reads a catalog from a file or an http URL. A document that is not a readable catalog
        /// raises InvalidOperationException; file and network errors pass through.
        /// </summary>
        public static ManufacturingCapabilities Parse(string pathOrUrl)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(pathOrUrl);
                return new ManufacturingCapabilities(doc);
            }
            catch (XmlException e)
            {
                throw new InvalidOperationException("Not a substrate catalog: " + e.Message, e);
            }
            catch (FormatException e)
            {
                throw new InvalidOperationException("Not a substrate catalog: " + e.Message, e);
            }
            catch (OverflowException e)
            {
                throw new InvalidOperationException("Not a substrate catalog: " + e.Message, e);
            }
        }

        /// <summary>
        /// Writes the catalog, as it was read, to the file, creating or overwriting it.
        /// </summary>
        public static void Write(ManufacturingCapabilities mc, string path)
        {
            mc.Document.Save(path);
        }

        internal static XmlElement Child(XmlElement parent, string name)
        {
            XmlElement child = parent == null ? null : parent[name];
            if (child == null)
            {
                throw new FormatException("Element " + name + " is missing.");
            }
            return child;
        }

        internal static string Text(XmlElement element, string name, bool required)
        {
            XmlAttribute attr = element.Attributes[name];
            if (attr == null && required)
            {
                throw new FormatException(element.Name + " has no " + name + ".");
            }
            return attr == null ? null : attr.Value;
        }

        /// <summary>
        /// A number of the catalog: null when left out, otherwise greater than zero.
        /// </summary>
        internal static decimal? Number(XmlElement element, string name, bool required)
        {
            string s = Text(element, name, required);
            if (s == null)
            {
                return null;
            }
            decimal d = XmlConvert.ToDecimal(s);
            if (d <= 0)
            {
                throw new FormatException(element.Name + " " + name + " must be greater than 0.");
            }
            return d;
        }
    }

    public class ManufacturingCapabilities
    {
        private List<MediumBase> mediumList = new List<MediumBase>();
        internal XmlDocument Document;

        /// <summary>
        /// The media in document order, the system defaults first.
        /// </summary>
        public List<MediumBase> MediumList
        {
            get { return mediumList; }
        }

        internal ManufacturingCapabilities(XmlDocument doc)
        {
            Document = doc;
            if (doc.DocumentElement.Name != "ManufacturingCapabilities")
            {
                throw new FormatException("The document is not a ManufacturingCapabilities.");
            }
            foreach (XmlNode node in DevcapsParser.Child(doc.DocumentElement, "MediumList").ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                {
                    continue;
                }
                bool first = mediumList.Count == 0;
                if (element.Name == "SystemMediumDefaults" && first)
                {
                    mediumList.Add(new SystemMediumDefaults(element));
                }
                else if (element.Name == "Medium" && !first)
                {
                    mediumList.Add(new Medium(element));
                }
                else
                {
                    throw new FormatException("The MediumList must hold one SystemMediumDefaults, then Medium elements.");
                }
            }
        }
    }

    public abstract class MediumBase
    {
        private SystemMedium systemMedium;

        public SystemMedium SystemMedium
        {
            get { return systemMedium; }
        }

        protected MediumBase(XmlElement element, bool defaults)
        {
            systemMedium = new SystemMedium(DevcapsParser.Child(element, "SystemMedium"), defaults);
        }
    }

    /// <summary>
    /// The values a medium takes when it leaves them out.
    /// </summary>
    public class SystemMediumDefaults : MediumBase
    {
        internal SystemMediumDefaults(XmlElement element) : base(element, true) { }
    }

    public class Medium : MediumBase
    {
        private string name;

        public string Name
        {
            get { return name; }
        }

        internal Medium(XmlElement element) : base(element, false)
        {
            name = DevcapsParser.Text(element, "Name", true);
        }
    }

    public class SystemMedium
    {
        public BoundedMediumData BoundedMediumData;
        public SubstrateType SubstrateType;
        public SurfaceType SurfaceType;

        internal SystemMedium(XmlElement element, bool defaults)
        {
            BoundedMediumData = new BoundedMediumData(DevcapsParser.Child(element, "BoundedMediumData"), defaults);
            SubstrateType = new SubstrateType();
            SubstrateType.Enum = DevcapsParser.Text(DevcapsParser.Child(element, "SubstrateType"), "Enum", false);
            SurfaceType = new SurfaceType();
            SurfaceType.Enum = DevcapsParser.Text(DevcapsParser.Child(element, "SurfaceType"), "Enum", false);
        }
    }

    public class BoundedMediumData
    {
        public decimal? Width;
        public decimal? Length;
        public int? MediumWeight;
        public string SubstrateSizeName;
        public int Creep;

        /// <summary>
        /// The defaults must give width, length and weight; a medium must name its size.
        /// </summary>
        internal BoundedMediumData(XmlElement element, bool defaults)
        {
            Width = DevcapsParser.Number(element, "Width", defaults);
            Length = DevcapsParser.Number(element, "Length", defaults);
            decimal? weight = DevcapsParser.Number(element, "MediumWeight", defaults);
            MediumWeight = weight == null ? (int?)null : decimal.ToInt32(weight.Value);
            SubstrateSizeName = DevcapsParser.Text(element, "SubstrateSizeName", !defaults);
            string creep = DevcapsParser.Text(element, "Creep", false);
            Creep = creep == null ? 0 : XmlConvert.ToInt32(creep);
        }
    }

    public class SubstrateType
    {
        public string Enum;
    }

    public class SurfaceType
    {
        public string Enum;
    }
}
