// SHAPE ONLY: to be replaced by the JSEmanaged stand-in.
using System;
namespace JSEmanaged
{
    public enum JSE_ReturnResult { failure = -1, success = 0 }
    public enum JSE_PropertyValues { printerInserter = 0, paperSide1 = 1, paperSide2 = 2, printerMediaColor = 10, printerMediaWeight = 11, printerMediaType = 12 }
    public enum JSE_Namespace { Inches = 0, MilliMeters = 1, Points = 2, Namespace_ImperialSizes = Inches, Namespace_MetricSizes = MilliMeters }
    public enum JSE_IsCategoryNumType { JSE_IS_NONE = 0, JSE_CAT_NUM_NOT_SPECIFIED = 1, Number_1Alpha = 2, JSE_CAT_NUM_ENCODER_SERVICEITEM = 7, CATEGORY_7 = 7, JSE_CAT_NUM_IPADDRESS = 4, CATEGORY_4 = 4 }
    public static class StringCategoryVerifier { public static bool IsCategory(string s, int length, JSE_IsCategoryNumType c) { return true; } }
    public class JSE
    {
        public JSE(string catPath, string language, bool flag) { }
        public int CheckForError() { return 0; }
        public void Clear_JSE_Controller_Error() { }
        public int CheckForWarning() { return 0; }
        public void Clear_JSE_Controller_Warning() { }
        public bool LoadCatalogSafe(string p) { return false; }
        public bool SaveCatalogSafe(string p) { return false; }
        public bool SaveCatalog(string p) { return false; }
        public bool SaveAttributes(string p) { return false; }
        public bool SavePaperDefinitions(string p) { return false; }
        public int GetNumOfMedia() { return 0; }
        public void GetMediaName(int i, ref string s) { }
        public void GetMediaColor(int i, ref string s) { }
        public void GetMediaWeight(int i, ref int w) { }
        public void GetMediaType(int i, ref string s) { }
        public int GetMediaMode(int i) { return -1; }
        public int GetMediaPunchable(int i) { return 0; }
        public int GetMediaPrecollated(int i) { return 0; }
        public int GetDefinitionIndex(int i) { return 0; }
        public bool AddPaper(string name, string color, string type, float width, float length, int unit, int weight, int mode, int precollated, int punch) { return false; }
        public void DeletePaper(int i) { }
        public void GetDefault(ref string name) { }
        public bool SetDefaultPaper(string name) { return false; }
        public int GetNumberOfDefinitions() { return 0; }
        public int GetPaperDisplaySizeFromDefFile(int d, ref string width, ref string length, ref int units, ref string alias) { return -1; }
        public bool AddPaperDefinition(float width, float length, int unit, string alias) { return false; }
        public bool DeletePaperDefinition(int d) { return false; }
        public int GetNumOfWeightAttributes() { return 0; }
        public int GetNumOfTypeAttributes() { return 0; }
        public int GetNumOfColorAttributes() { return 0; }
        public int GetWeightAttribute(int i, ref string v) { return -1; }
        public int GetTypeAttribute(int i, ref string v) { return -1; }
        public int GetColorAttribute(int i, ref string v) { return -1; }
        public bool AddAttribute(int kind, string value) { return false; }
        public bool DeleteAttribute(int kind, string value) { return false; }
    }
}
