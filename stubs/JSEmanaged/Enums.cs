// Stands in for the enums of the maker's catalog engine JSEmanaged, which cannot be had; the
// members and values are those the program's calls rely on.
namespace JSEmanaged
{
    /// <summary>Result of an engine read; success is 0, as the callers also test == 0.</summary>
    public enum JSE_ReturnResult { failure = -1, success = 0 }

    /// <summary>A paper's mode (0 to 2) and the three kinds of attribute list.</summary>
    public enum JSE_PropertyValues
    {
        printerInserter = 0, paperSide1 = 1, paperSide2 = 2,
        printerMediaColor = 10, printerMediaWeight = 11, printerMediaType = 12
    }

    /// <summary>Units of a size; the imperial and metric namespaces are inches and millimetres.</summary>
    public enum JSE_Namespace
    {
        Inches = 0, MilliMeters = 1, Points = 2,
        Namespace_ImperialSizes = Inches, Namespace_MetricSizes = MilliMeters
    }

    /// <summary>
    /// Character categories that text may be checked against; 0 (JSE_IS_NONE) and
    /// JSE_CAT_NUM_NOT_SPECIFIED check nothing. CATEGORY_7 and CATEGORY_4 are the device name
    /// and host address categories.
    /// </summary>
    public enum JSE_IsCategoryNumType
    {
        JSE_IS_NONE = 0, JSE_CAT_NUM_NOT_SPECIFIED = 1, Number_1Alpha = 2,
        JSE_CAT_NUM_IPADDRESS = 4, CATEGORY_4 = JSE_CAT_NUM_IPADDRESS,
        JSE_CAT_NUM_ENCODER_SERVICEITEM = 7, CATEGORY_7 = JSE_CAT_NUM_ENCODER_SERVICEITEM
    }
}
