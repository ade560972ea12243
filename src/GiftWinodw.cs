/*
 * Runs a two-tab gift window, received gifts and history, and builds both lists by cloning one
 * template row. GetList and GetHistory switch tabs by flipping historyFlag. Each destroys the rows
 * of the tab it opens, hides the other tab's rows and asks the server for the matching list. The
 * success callbacks clone one row per entry. historyFlag starts true, so the GetList call from
 * Initialize passes its guard and opens the gift tab. GetListSuccess and Update switch the
 * new-item badges based on the gift rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using JALNEDOR;

public class GiftWinodw : MonoBehaviour {
    [Serializable]
    public class Data
    {
        int page_max;
        public Present[] list;

        [Serializable]
        public class Present
        {
            public int id;
            public string userId;
            public int senderId;
            public int presentType;
            public int elementId;
            public int elementVolume;
            public int isPending;
            public string insertDatetime;
            public string presentGetTime;
            public string userMessage;
        }
    }

    public Image giftTabSprite;
    public Image recordTabSprite;
    public Text giftTabLabel;
    public Text recordTabLabel;
    public GiftIndex indexOriginal;
    /// <summary>
    /// Vertical gap between cloned rows, in the template's local units.
    /// </summary>
    private const float indexHeight = 105.0f;
    public List<GameObject> newIconList;

    private List<GiftIndex> indexList = new List<GiftIndex>();
    private List<GiftIndex> indexHistoryList = new List<GiftIndex>();
    /// <summary>
    /// True while the history tab is shown. The guards use it to ignore a request for the tab that
    /// is already open.
    /// </summary>
    private bool historyFlag = true;
    private Present present = new Present();

    /// <summary>
    /// Highest claimable item id. Rows whose item id lies outside 1 to itemKind get their Get
    /// button hidden.
    /// </summary>
    private int itemKind = 2;

    void Start()
    {
        if (newIconList != null && newIconList.Count > 0)
        {
            for (int i = 0; i < newIconList.Count; i++)
            {
                if (newIconList[i] != null)
                {
                    newIconList[i].gameObject.SetActive(false);
                }
            }
        }

        Initialize();
    }

    public void Initialize()
    {
        // The template only serves as a clone source and is kept inactive.
        if (indexOriginal.gameObject.activeSelf)
        {
            indexOriginal.gameObject.SetActive(false);
        }

        // No list is requested until the user has a generated id.
        if (!string.IsNullOrEmpty(SaveData.GenerateId))
        {
            GetList();
        }
    }

    void Update()
    {
        if (indexList != null && indexList.Count > 0)
        {
            for (int i = 0; i < indexList.Count; i++)
            {
                // While the gift tab is shown, the first unclaimed row turns on the badge at its
                // own index and ends this frame's check, leaving the other badges as they are.
                // Otherwise every badge is turned off. With no gift rows, nothing here changes.
                if (!historyFlag 
                    && !indexList[i].getFlag)
                {
                    if (newIconList != null && newIconList.Count > i)
                    {
                        newIconList[i].gameObject.SetActive(true);
                    }
                    return;
                }
            }

            if (newIconList != null && newIconList.Count > 0)
            {
                for (int i = 0; i < newIconList.Count; i++)
                {
                    if (newIconList != null && newIconList.Count > i)
                    {
                        newIconList[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void ChangeTabColor()
    {
        giftTabSprite.color = historyFlag ? Color.gray : Color.white;
        recordTabSprite.color = !historyFlag ? Color.gray : Color.white;
    }

    public void GetList()
    {
        // Returns at once when the gift tab is already shown.
        if (!historyFlag) { return; }

        historyFlag = false;
        ChangeTabColor();

        for (int i = 0; i < indexList.Count; i++)
        {
            if (indexList[i] != null)
            {
                Destroy(indexList[i].gameObject);
            }
        }

        indexList.Clear();
        HideIndexList(indexHistoryList);

        // 送る
        string userId = SaveData.GenerateId;
        // Only a success callback is passed, and the old rows were already destroyed above.
        present.LoadPresentList(userId, new Action<PresentJson>(GetListSuccess), null);
    }

    void GetListSuccess(PresentJson presentJson)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so this
        // catches a response that arrives after the window is gone.
        if (this == null)
        {
            Debug.Log("<color=yellow>途中で遷移した</color>");
            return;
        }
        List<PresentDto> presentList = presentJson.presentList;

        // データの件数だけインデックスを生成
        CreateIndex(presentList, indexList);
        // Gift rows show only the insert time, so the get-time label is blanked.
        for (int i = 0; i < indexList.Count; i++)
        {
            indexList[i].getTimeLabel.text = string.Empty;
        }

        // All badges are on when at least one gift row exists and all off when none do.
        bool iconFlag = indexList.Count > 0;
        for (int i = 0; i < newIconList.Count; i++)
        {
            newIconList[i].gameObject.SetActive(iconFlag);
        }
    }

    public void GetHistory()
    {
        if (historyFlag) { return; }

        historyFlag = true;
        ChangeTabColor();

        for (int i=0; i<indexHistoryList.Count; i++)
        {
            Destroy(indexHistoryList[i].gameObject);
        }
        indexHistoryList.Clear();
        HideIndexList(indexList);

        // 送る
        string userId = SaveData.GenerateId;
        present.LoadPresentHistoryList(userId, new Action<PresentJson>(GetHistorySuccess), null);
    }

    void GetHistorySuccess(PresentJson presentJson)
    {
        List<PresentDto> presentList = presentJson.presentList;

        // データの件数だけインデックスを生成
        CreateIndex(presentList, indexHistoryList);
        // History rows are greyed and lose their button through Hide, and they show only the get
        // time.
        for (int i = 0; i < indexHistoryList.Count; i++)
        {
            indexHistoryList[i].Hide();
            indexHistoryList[i].insertTimeLabel.text = string.Empty;
        }
    }

    private void HideIndexList(List<GiftIndex> hideIndexList)
    {
        for (int i=0, len=hideIndexList.Count; i<len; i++)
        {
            if (hideIndexList[i] == null) { continue; }
            hideIndexList[i].gameObject.SetActive(false);
        }
    }

    private void CreateIndex(List<PresentDto> dtoList, List<GiftIndex> targetList)
    {
        if (this == null) { return; }

        if (dtoList == null || dtoList.Count <= 0)
        {
            return;
        }

        // データの件数だけインデックスを生成
        for (int i = 0; i < dtoList.Count; i++)
        {
            GiftIndex index = Instantiate<GiftIndex>(indexOriginal);
            index.transform.parent = indexOriginal.transform.parent;
            index.transform.localScale = indexOriginal.transform.localScale;
            // Rows stack downward from the template's position. For example, with two rows already
            // in targetList, the third lands 2 × 105 = 210 units below the template.
            index.transform.localPosition = indexOriginal.transform.localPosition + Vector3.down * indexHeight * targetList.Count;
            index.gameObject.SetActive(true);


            index.textLabel.text = dtoList[i].description;
            index.insertTimeLabel.text = dtoList[i].start + "";
            index.getTimeLabel.text = dtoList[i].Start + "";
            index.id = dtoList[i].id;
            index.presentType = dtoList[i].itemId;
            index.elementId = dtoList[i].itemId;
            index.elementVolume = dtoList[i].count;
            index.getCountLabel.text = index.elementVolume.ToString();

            DateTime insertTime = dtoList[i].Start;
            // These formatted times replace the raw text assigned a few lines above.
            index.insertTimeLabel.text = insertTime.ToString("yyyy-MM-dd HH:mm:ss");

            DateTime getTime = dtoList[i].Start;
            index.getTimeLabel.text = getTime.ToString("yyyy-MM-dd HH:mm:ss");

            if (string.IsNullOrEmpty(index.icon.sprite.name))
            {
                Destroy(index.getButton.gameObject);
            }

            // 受信履歴ではGetボタンを非表示
            if (historyFlag)
            {
                index.getButton.gameObject.SetActive(false);
            }

            // 対象外のアイテムはGetボタンを非表示
            if (dtoList[i].itemId < 1 || dtoList[i].itemId > itemKind)
            {
                index.getButton.gameObject.SetActive(false);
            }

            targetList.Add(index);
        }
    }

    public void GetItem(int presentType, int elementId, int elementVolume)
    {
        // elementId 1 adds to diamonds and 2 adds to coins. Any other id credits nothing, and
        // presentType is not read.
        switch (elementId)
        {
            case 1:
                SaveData.Diamond += elementVolume;
                break;
            case 2:
                SaveData.Coin += elementVolume;
                break;
        }
    }

    private void ClickOpenButton()
    {
        GetList();
    }
}
