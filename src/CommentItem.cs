/*
 * Visiting from a comment row closes the comment panel and records it before the base visit.
 */
using UnityEngine;
using LitJson;
public class CommentItem : BaseComment
{
    public override void Visit()
    {
        SocialManager.CloseCommentPanel();
        SocialManager.RecordCommentPanel();
        base.Visit();
    }
}
