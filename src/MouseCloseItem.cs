/*
 * Builds one clickable icon entry for a close item under the AL_MouseTab canvas. Clicking it
 * rebuilds the player shown in ChangeMousePanel with this item's ID in dress slot 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseCloseItem {
    public Button button;
    public Image icon;
    public Transform trans;

    public Player player;
    public CloseItem closeItem;

    public MouseCloseItem(CloseItem closeItem) {

        this.closeItem = closeItem;

        trans = ResourceManager.Get(ResourceLabel.MouseCloseItem, Folder.UI, false, ResourceManager.Get(CanvasLabel.AL_MouseTab));
        button = trans.GetComponent<Button>();
        icon = trans.GetChild(0).GetComponent<Image>();
        // The entry shows the item's first sprite, and SetNativeSize sizes the image to that
        // sprite's pixel size.
        icon.sprite = closeItem.Sprites[0];
        icon.SetNativeSize();

        button.onClick.AddListener(OnButtonClick);
    }

    public void OnButtonClick() {
        // The old player object is destroyed before BuildPlayer creates a new one from the updated
        // ID array. The cost text is refreshed afterwards so it matches the new outfit.
        GameObject.Destroy(ChangeMousePanel.player.gameObject);
        ChangeMousePanel.currentDressIds[6] = closeItem.ID;
        ChangeMousePanel.BuildPlayer(ChangeMousePanel.currentDressIds);
        ChangeMousePanel.SetCostText();
    }
}
