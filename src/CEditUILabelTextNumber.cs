/// <summary>
/// A label counting from iFrom to iTo over fTime seconds from its start time, between a prefix
/// and a suffix; iFormat 1 puts thousands separators in.
/// </summary>
public class CEditUILabelTextNumber
{
    public float fStartTime;
    public float fTime;
    public int iFrom;
    public int iTo;
    public int iFormat;
    public string strPrefix;
    public string strSuffix;
}
