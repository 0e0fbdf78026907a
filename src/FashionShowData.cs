/*
 * Holds a show's owner, title, text and the item id worn in each of eight outfit slots, together
 * with a copy constructor and conversion to and from a list.
 */
using System.Collections.Generic;
using LitJson;

public class FashionShowData
{
    public long playerId;
    public string title;
    public string content;
    //道具穿戴ID
    public int head;
    public int headwear;
    public int eye;
    public int mouth;
    public int top;
    public int skirt;
    public int shoe;
    public int wing;

    public FashionShowData() { }
    public FashionShowData(FashionShowData data)
    {
        playerId = data.playerId;
        title = data.title;
        content = data.content;
        head = data.head;
        headwear = data.headwear;
        eye = data.eye;
        mouth = data.mouth;
        top = data.top;
        skirt = data.skirt;
        shoe = data.shoe;
        wing = data.wing;
    }

    /// <summary>
    /// Both list methods use the order head, skirt, shoe, headwear, top, eye, mouth, wing rather
    /// than the field order, so a list from GetCloseIds fed to SetCloseIds restores the same
    /// outfit. SetCloseIds needs at least eight entries, and any extra ones are ignored.
    /// </summary>
    public void SetCloseIds(List<int> closeIds)
    {
        head = closeIds[0];
        skirt = closeIds[1];
        shoe = closeIds[2];
        headwear = closeIds[3];
        top = closeIds[4];
        eye = closeIds[5];
        mouth = closeIds[6];
        wing = closeIds[7];
    }

    public List<int> GetCloseIds()
    {
        List<int> closeIDs = new List<int>();
        closeIDs.Add(head);
        closeIDs.Add(skirt);
        closeIDs.Add(shoe);
        closeIDs.Add(headwear);
        closeIDs.Add(top);
        closeIDs.Add(eye);
        closeIDs.Add(mouth);
        closeIDs.Add(wing);
        return closeIDs;
    }
}
