using System;

/// <summary>
/// One banner of the server's banner list.
/// </summary>
public class cQuitTexture
{
    public int Sequence;
    public string strLanguage;
    public string strTitle;
    public string strUrl;
    public byte btIsDelete;
    public DateTime dtRegistDate;
    public byte btType;
    public byte btTypeCode;
}
