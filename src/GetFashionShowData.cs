/*
 * Extends a show with its server id, five summed category scores, its rating and like counts, the
 * owner's nickname, and the liked and scored flags. It can be built from one JSON entry sent by
 * the server, and the Get...Rate methods turn the score sums into averages.
 */
using LitJson;

public class GetFashionShowData : FashionShowData
{
    //分享ID
    public int showId;
    public int cuteScore;
    public int vividScore;
    public int simpleScore;
    public int graceScore;
    public int gloryScore;
    public int scoreCnt;
    public int praiseCnt;
    public bool praised;
    public string playerNickName;
    public bool rated;

    public GetFashionShowData() { }
    public GetFashionShowData(GetFashionShowData data) : base(data)
    {
        showId = data.showId;
        cuteScore = data.cuteScore;
        vividScore = data.vividScore;
        simpleScore = data.simpleScore;
        graceScore = data.graceScore;
        gloryScore = data.gloryScore;
        scoreCnt = data.scoreCnt;
        praiseCnt = data.praiseCnt;
        praised = data.praised;
        playerNickName = data.playerNickName;
    }
    public GetFashionShowData(JsonData data)
    {
        // user_id is read through ToString, so it parses whether the JSON holds a number or a
        // string; the other fields are cast and must already be an int or a string.
        playerId = long.Parse(data["user_id"].ToString());
        title = (string)data["title"];
        content = (string)data["content"];
        head = (int)data["head"];
        headwear = (int)data["headwear"];
        eye = (int)data["eyes"];
        mouth = (int)data["mouth"];
        top = (int)data["clothes"];
        skirt = (int)data["skirt"];
        shoe = (int)data["shoes"];
        wing = (int)data["wing"];
        showId = (int)data["id"];
        // score1 to score5 map to cute, grace, vivid, simple and glory, the same order in which
        // RateShowHttp sends s1 to s5.
        cuteScore = (int)data["score1"];
        graceScore = (int)data["score2"];
        vividScore = (int)data["score3"];
        simpleScore = (int)data["score4"];
        gloryScore = (int)data["score5"];
        scoreCnt = (int)data["num_scored"];
        praiseCnt = (int)data["likes"];
        praised = ((int)data["liked"]).ToBool();
        playerNickName = (string)data["nickname"];
        rated = ((int)data["scored"]).ToBool();
    }

    public float GetCuteRate()
    {
        // Average per rating: for example, a cuteScore of 12 over a scoreCnt of 4 gives 3.0. With
        // a scoreCnt of 0, the float division gives NaN for a zero sum and Infinity otherwise, and
        // throws no exception.
        return cuteScore / (float)scoreCnt;
    }

    public float GetVividRate()
    {
        return vividScore / (float)scoreCnt;
    }

    public float GetSimpleRate()
    {
        return simpleScore / (float)scoreCnt;
    }

    public float GetGloryRate()
    {
        return gloryScore / (float)scoreCnt;
    }

    public float GetGraceRate()
    {
        return graceScore / (float)scoreCnt;
    }
}
