/*
 * Parses fashion show comments into an id, text and account, and sends a comment row's Visit
 * through closing the show pages.
 */
using UnityEngine;
using LitJson;
public class ShowCommentData
{
    public int id;
    public string content;
    public AccountData accountData;
	public ShowCommentData(JsonData data)
    {
        id=(int)data["id"];
        content=(string)data["content"];
        // Parsing through long normalises the id string, e.g. "007" becomes "7".
        long userId=long.Parse(data["user_id"].ToString());
        string nickname=(string)data["nickname"];
        accountData=new AccountData(nickname, userId.ToString(), null);
    }
}
public class ShowComment : BaseComment
{
    public override void Visit()
    {
        FashionShowCommentPanel.HidePanel();
        FashionShowEditPage.HidePanel();
        FashionShowEditPage.HidePanel();
        DelayCall.Call(1,()=>{FashionShowHomePage.HidePanel();});
        base.Visit();
    }
}
