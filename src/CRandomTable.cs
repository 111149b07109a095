using UnityEngine;

/// <summary>
/// Random draws for the drop tables.
/// </summary>
public class CRandomTable
{
    /// <summary>
    /// A number from iMin to iMax, both included, that differs from iLast where the range allows.
    /// </summary>
    public int GetRandomNoneRepeat2(int iMin, int iMax, int iLast)
    {
        int iRand = Random.Range(iMin, iMax + 1);
        while (iRand == iLast && iMin < iMax)
        {
            iRand = Random.Range(iMin, iMax + 1);
        }
        return iRand;
    }
}
