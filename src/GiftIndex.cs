/*
 * One row of the gift list. It holds a present's fields and draws its icon from a sprite list by
 * element id. When clicked, it credits the item through the owning window and asks the server to
 * mark the present as received. Once the server confirms, the row destroys itself and asks the
 * window to reload.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using JALNEDOR;
using JALNEDOR.Json;

public class GiftIndex : MonoBehaviour {
    public Text textLabel;
    public Text insertTimeLabel;
    public Text getTimeLabel;
    public Text getCountLabel;
    public Image icon;
    public Image background;
    public GameObject getButton;
    public int id;
    public int presentType;
    public int elementId;
    public int elementVolume;
    public int isPending;
    public bool getFlag;

    [SerializeField] private List<Sprite> presentSpriteList;
    [SerializeField] private GiftWinodw giftWindow;

    private Present present = new Present();

    void Start () {
        IconCheck();
    }

    void Update()
    {
        // The icon is checked every frame, so a later change to elementId also updates the sprite.
        IconCheck();
    }

    public void OnClick()
    {
        // GetGift credits the reward locally before the server request goes out, so the credit
        // stays even when the request fails.
        GetGift();
        Hide();
    }

    private void GetGift()
    {
        giftWindow.GetItem(presentType, elementId, elementVolume);

        string userId = MainManager.User.GenerateId;
        present.GetPresent(userId, new int[] { id }, GetEnd, () =>
        {
            Debug.Log("失敗");
        }
        );

        gameObject.SetActive(false);
    }

    public void Hide()
    {
        // Greys the row and removes its button so the same gift cannot be claimed twice from this
        // row.
        icon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        background.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        Destroy(getButton.gameObject);
        getFlag = true;
    }

    private void IconCheck()
    {
        // elementId is 1-based: id 1 maps to sprite index 0. A zero, negative or too-large id
        // leaves the current sprite in place.
        if (elementId - 1 >= 0 && elementId - 1 < presentSpriteList.Count)
        {
            icon.sprite = presentSpriteList[elementId-1];
        }
    }

    private void GetEnd(JsonBase json)
    {
        Destroy(gameObject);
        giftWindow.GetList();
    }
}
