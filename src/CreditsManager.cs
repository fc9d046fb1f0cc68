/*
 * Pages a list of credit entries across a fixed set of display slots. Start derives the page count
 * from the entry and slot counts. Each page change fills slot i with entry page*slots+i, or hides
 * the slot once the list runs out, and next and previous wrap around at both ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreditsManager : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private List<CreditsDisplay> creditDisplays;
    [SerializeField] private List<CreditsData> creditDatas;

    private int page = 0;
    private int creditsPerPage;
    private int pagesCount;

    private int dataCount;

    private void Start()
    {
        creditsPerPage = creditDisplays.Count;
        // Example: 7 entries over 3 slots gives 7/3 = 2.33, rounded up to 3 pages, with the last
        // page holding one entry and two hidden slots.
        pagesCount = Mathf.CeilToInt((float)creditDatas.Count / creditsPerPage);

        dataCount = creditDatas.Count;

        OnPageChanged();
    }

    public void OpenNextPage()
    {
        page++;

        if (page >= pagesCount)
        {
            page = 0;
        }

        OnPageChanged();
    }

    public void OpenPreviousPage()
    {
        page--;

        if (page < 0)
        {
            page = pagesCount - 1;
        }

        OnPageChanged();
    }

    private void OnPageChanged()
    {
        for(int i = 0; i < creditsPerPage; i++)
        {
            int firstDataIndexForPage = page * creditsPerPage;
            CreditsDisplay display = creditDisplays[i];
            int finalDataIndex = firstDataIndexForPage + i;

            if(finalDataIndex < dataCount)
            {
                display.SetHidden(false);
                display.AssignValues(creditDatas[finalDataIndex].icon, creditDatas[finalDataIndex].text);
            }
            else
            {
                display.SetHidden(true);
            }
        }
    }
}
