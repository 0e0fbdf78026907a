/*
 * Computes calendar facts (week numbers, week ranges, days in a month) and keeps a clock anchored
 * to network time. The time-stamp helpers convert between DateTime and whole seconds counted from
 * the local equivalent of the Unix epoch. GetStandardTime fetches UTC from a Daytime server once
 * and stores it in startStandardTime, together with the local clock reading in localStandardTime.
 * Later reads derive "now" as that anchor plus the local seconds elapsed since. GetStandardTime or
 * SetStandardTime must run before the reading methods, since only they set both anchors together.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Globalization;

public class DateUtil
{
    /// <summary>
    /// Standard time at the anchor moment; ResetStandardTime moves it forward.
    /// </summary>
    static DateTime startStandardTime;
    /// <summary>
    /// Local clock reading taken at the same anchor moment; elapsed time is measured from it.
    /// </summary>
    static DateTime localStandardTime;
    /// <summary>
    /// Pause moment; the epoch value means "not paused".
    /// </summary>
    static DateTime pauseStandardTime = new DateTime(1970, 1, 1);

    /// <summary>
    /// Monday-first week number: Sunday becomes day 7, and week 1 is whatever part of the first
    /// week lies in January. Example: if January 1 is a Wednesday (3), January 5, a Sunday, gives
    /// ceil((5+3-1)/7) = 1, and January 6, a Monday, gives ceil(8/7) = 2.
    /// </summary>
    public static int GetWeekIndex(DateTime dTime)
    {
        try
        {
            //一年中的第几天
            int dayOfYear = dTime.DayOfYear;
            //本年度第一天
            DateTime dtFir = new DateTime(dTime.Year, 1, 1);
            //dtFir是周几
            int dtWeekNum = (int)dtFir.DayOfWeek;
            dtWeekNum = dtWeekNum == 0 ? 7 : dtWeekNum;

            //将dTime周日转成第7天
            int firWeekNum = (int)dTime.DayOfWeek;
            firWeekNum = firWeekNum == 0 ? 7 : firWeekNum;
            // Monday and Sunday of dTime's week; if they fall in different years, the week
            // spanning New Year is reported as week 1, so late-December days in it get 1 rather
            // than 53.
            DateTime dt = dTime.AddDays(-(firWeekNum - 1));
            DateTime dtLast = dTime.AddDays(7 - firWeekNum);

            int ret = (int)Math.Ceiling((dayOfYear + dtWeekNum - 1) / 7.0);


            //如果12月31号在下周的1，那么12月31号那一周是第一周
            if (dt.Year < dtLast.Year)
            {
                ret = 1;
            }
                return ret;
        }
        catch (Exception ex)
        {
            // Rethrows as a plain Exception carrying only the message, so callers lose the
            // original exception type.
            throw new Exception(ex.Message);
        }
    }

    public static int GetWeekIndex(string strDate)
    {
        try
        {
            // Parsed with the current culture's date rules; unparsable text ends in the rethrow
            // below.
            DateTime dTime = Convert.ToDateTime(strDate);
            return GetWeekIndex(dTime);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }

    //取某周的起止日期
    public static void GetWeek(int year, int weekNum, out DateTime weekStart, out DateTime weekeEnd)
    {
        // Moves weekNum whole weeks on from January 1, then takes the Monday and Sunday around
        // that day. Example: January 1 a Wednesday and weekNum 1 give January 8, a Wednesday
        // (dayNum 3), so weekStart is January 6 and weekeEnd January 12.
        DateTime dt = new DateTime(year, 1, 1);
        dt = dt.AddDays((7 * weekNum));//当前时间+天数
        int dayNum = dt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)dt.DayOfWeek;
        weekStart = dt.AddDays(-dayNum + 1);  //周一
        weekeEnd = dt.AddDays(6 - dayNum + 1);//周日
    }


    /// <summary>
    /// 获取一年内的周总数
    /// </summary>
    public static int GetYearWeekCount(int year)
    {
        // DayOfWeek counts Sunday as 0, so 1 here means January 1 is a Monday.
        DateTime dtNewYearDay = DateTime.Parse(year + "-01-01");
        int iFirstNewYearDayWeekDay = Convert.ToInt32(dtNewYearDay.DayOfWeek);
        if (iFirstNewYearDayWeekDay == 1)
        {
            // Day of year of December 31, i.e. 365 or 366; a 365-day year yields 365/7 + 1 = 53
            // here.
            int iVal = dtNewYearDay.AddYears(1).AddDays(-1).DayOfYear;
            int result = iVal / 7 + 1;
            //今年1月1日是星期一,周总数就是向下取整+1
            return result;
        }
        int iVal2 = dtNewYearDay.AddYears(1).AddDays(-1).DayOfYear;
        // A year not starting on Monday adds one more for the partial first week: 365/7 + 2 = 54.
        int result2 = iVal2 / 7 + 2;
        return result2;
    }


    /// <summary>
    /// 传入需要确定周数的日期，得出是该年的第几周
    /// </summary>
    public static int WeekOfYear(DateTime todayTime)
    {
        // Counts Sunday-first, unlike GetWeekIndex: Sunday is 0, and the first week runs from
        // January 1 through the first Saturday, which makes it 7 - weekday days long.
        int iFirstNewYearDayWeekDay = Convert.ToInt32(Convert.ToDateTime(todayTime.Year.ToString(CultureInfo.InvariantCulture) + "- 1-1 ").DayOfWeek);
        int iCurrentDayOfYear = todayTime.DayOfYear;
        // Days after the first week. Example: January 1 a Wednesday (3) makes the first week 4
        // days; January 5 gives 1, rounded up to one week, so week 2; January 11 gives 7, still
        // week 2.
        int iDaysLeft = iCurrentDayOfYear - (7 - iFirstNewYearDayWeekDay);
        if (iDaysLeft <= 0)
        {
            return 1;
        }
        int iWeeks = iDaysLeft / 7;
        if (iDaysLeft % 7 != 0)
        {
            iWeeks = iWeeks + 1;
        }
        return iWeeks + 1;

    }

    public static int HowMonthDay(int year, int month)
    { //计算总天数

        int iNextMonth, iNextYear;

        if (month < 12)
        {
            iNextMonth = month + 1;

            iNextYear = year;
        }
        else
        {
            iNextMonth = 1;

            iNextYear = year + 1;
        }

        // The month's length is the span from the first of this month to the first of the next;
        // December rolls into January of year + 1, and February of a leap year gives 29. Both
        // strings parse under the current culture.
        DateTime DtCurr = Convert.ToDateTime(year + "-" + month + "-" + "1");

        DateTime DtNext = Convert.ToDateTime(iNextYear + "-" + iNextMonth + "-" + "1"); ;

        TimeSpan Day = DtNext - DtCurr;
        return Day.Days;
    }

    /// <summary>  
    /// GetValues以System.Array返回常量  
    /// </summary>  
    static System.Array dayOfWeekArr = System.Enum.GetValues(typeof(DayOfWeek));


    //根据hashcode获取数组的常量  
    public static DayOfWeek GetDayOfWeekByHashCode(int code)
    {
        // GetValues lists DayOfWeek in numeric order, Sunday = 0 to Saturday = 6, so code is the
        // enum value itself; codes outside 0..6 throw IndexOutOfRangeException.
        DayOfWeek week = (DayOfWeek)dayOfWeekArr.GetValue(code);
        return week;
    }

    #region Time Stamp
    /// <summary>
    /// Convert Unix time value to a DateTime object.
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        // The epoch is treated as UTC and shifted to the machine's local zone, so stamps are read
        // as local time.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10,000,000, the ticks in one second;
        // non-numeric text throws FormatException.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime); // 创建当地时间到1970－1－1的时间段
        return dtStart.Add(toNow);
    }
    /// <summary>
    /// 获取Unity中DateTime类型时间
    /// </summary>
    public static DateTime GetTimeFromSeconds(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending four zeros multiplies by 10,000, the ticks in one millisecond.
        long lTime = long.Parse(timeStamp + "0000");
        TimeSpan toNow = new TimeSpan(lTime); // 创建当地时间到1970－1－1的时间段
        return dtStart.Add(toNow);
    }
    /// <summary>
    /// 获取Unity中DateTime类型时间
    /// </summary>
    public static DateTime GetTimeFromMiliseconds(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Multiplies by 10,000, the ticks in one millisecond.
        long lTime = long.Parse(timeStamp) * 10000;
        TimeSpan toNow = new TimeSpan(lTime); // 创建当地时间到1970－1－1的时间段
        return dtStart.Add(toNow);
    }
    /// <summary>
    /// Convert DateTime object to Unix time.
    /// </summary>
    public static int ConvertDateTimeInt(DateTime time)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        TimeSpan toNow = time - dtStart;
        // Fractional seconds are truncated toward zero.
        return (int)toNow.TotalSeconds;
    }

    #endregion

    #region 系统时间
    /// <summary>
    /// Returns server UTC plus timeZone hours, or 1970-01-01 when no server answers; in that case
    /// the anchor falls back to the local clock, while the return value stays at the epoch.
    /// </summary>
    public static DateTime GetStandardTime(int timeZone = 8)
    {
        DateTime destDateTime;
        try
        {
            // 使用时间协议的国家与组织(部分):
            // 亚洲:
            // 日本: ntp.nict.jp
            // 台湾: tock.stdtime.gov.tw watch.stdtime.gov.tw time.stdtime.gov.tw
            // tick.stdtime.gov.tw clock.stdtime.gov.tw tock.usno.navy.mil

            // 欧洲:
            // 葡萄牙: tempo.eidrtk.sis.pt
            // 意大利: ntp1.ien.it time.ien.it ntp2a.mcc.it ntp2b.mcc.it

            // 北美洲:
            // 美国: tick.ucla.edu clock.via.net clock.sgi.com
            // ntp2d.mcc.it  brbldc1.ucsd.edu ntp1.cs.wisc.edu wriswrwebd.wriswr.noaa.gov

            // Windows系统时间服务器, 最近同步于2010-8-12.
            string[,] hosts = new string[14, 2];
            // Try order over the host rows; the loop walks these 13 entries and uses only the
            // address column.
            int[] index = new int[] { 3, 2, 4, 8, 9, 6, 11, 5, 10, 0, 1, 7, 12 };

            hosts[0, 0] = "time-a.nist.gov";
            hosts[0, 1] = "129.6.15.28";
            hosts[1, 0] = "time-b.nist.gov";
            hosts[1, 1] = "129.6.15.29";
            hosts[2, 0] = "time-a.timefreq.bldrdoc.gov";
            hosts[2, 1] = "132.163.4.101";
            hosts[3, 0] = "time-b.timefreq.bldrdoc.gov";
            hosts[3, 1] = "132.163.4.102";
            hosts[4, 0] = "time-c.timefreq.bldrdoc.gov";
            hosts[4, 1] = "132.163.4.103";
            hosts[5, 0] = "utcnist.colorado.edu";
            hosts[5, 1] = "128.138.140.44";
            hosts[6, 0] = "time.nist.gov";
            hosts[6, 1] = "192.43.244.18";
            hosts[7, 0] = "time-nw.nist.gov";
            hosts[7, 1] = "131.107.1.10";
            hosts[8, 0] = "nist1.symmetricom.com";
            hosts[8, 1] = "69.25.96.13";
            hosts[9, 0] = "nist1-dc.glassey.com";
            hosts[9, 1] = "216.200.93.8";
            hosts[10, 0] = "nist1-ny.glassey.com";
            hosts[10, 1] = "208.184.49.9";
            hosts[11, 0] = "nist1-sj.glassey.com";
            hosts[11, 1] = "207.126.98.204";
            hosts[12, 0] = "nist1.aol-ca.truetime.com";
            hosts[12, 1] = "207.200.81.113";
            hosts[13, 0] = "nist1.aol-va.truetime.com";
            hosts[13, 1] = "64.236.96.53";

            // Port 13 is the Daytime protocol: the server sends one text line on connect.
            int port = 13;
            string serverAddress;
            Byte[] bytes = new Byte[1024];
            int length = 0;
            TcpClient client = null;
            // 连接时间服务器, 返回UTC时间.
            for (int i = 0; i < 13; i++)
            {
                serverAddress = hosts[index[i], 1];
                try
                {
                    client = new TcpClient();
                    client.Connect(serverAddress, port);
                    NetworkStream stream = client.GetStream();
                    length = stream.Read(bytes, 0, bytes.Length);
                    client.Close();
                    // The first successful read ends the search; a failed connect closes the
                    // client and moves to the next host.
                    break;
                }
                catch (Exception)
                {
                    if (client != null) client.Close();
                    continue;
                }
            }
            // 解析服务器返回的字符串, 提取标准日期和时间.
            string[] serverResponse = Encoding.ASCII.GetString(bytes, 0, length).Split(' ');
            // Fields 1 and 2 of the reply are taken as its date and time; the timeZone hour offset
            // is then added.
            destDateTime = DateTime.Parse(serverResponse[1] + " " + serverResponse[2]);
            destDateTime = destDateTime.AddHours(timeZone);
        }
        catch (Exception ex)
        {
            destDateTime = DateTime.Parse("1970-1-1");
        }

        // The epoch doubles as the failure marker.
        if (destDateTime != new DateTime(1970, 1, 1))
            startStandardTime = destDateTime;
        else
        {
            Debuger.LogError("Can not get server time, use local instead!");
            startStandardTime = System.DateTime.Now;
        }

        // Taken after the network round trip, so elapsed time counts from when the reply was
        // handled.
        localStandardTime = System.DateTime.Now;

        return destDateTime;
    }

    public static void ResetStandardTime(int interval)
    {
        // Only when paused, and once more than interval seconds of standard time have passed since
        // the pause, is the anchor moved to the current standard time and the pause cleared.
        if (GetCurrentTimeByStandardTime() - ConvertDateTimeInt(pauseStandardTime) > interval && pauseStandardTime != new DateTime(1970, 1, 1))
        {
            startStandardTime = GetCurrenTimeByStandardTimeUseDateTime();
            pauseStandardTime = new DateTime(1970, 1, 1);
        }
    }


    public static void SetPauseStandardTime()
    {
        // Records the current standard time as the pause moment that ResetStandardTime compares
        // against.
        pauseStandardTime = GetCurrenTimeByStandardTimeUseDateTime();
    }

    public static int GetRealTimeSinceStart()
    {
        // Whole seconds the local clock has advanced since the anchor.
        return ConvertDateTimeInt(System.DateTime.Now) - ConvertDateTimeInt(localStandardTime);
    }

    //获取按标准时间开始计时到现在的时间
    public static int GetCurrentTimeByStandardTime()
    {
        // Example: an anchor stamp of 1000 and 30 local seconds elapsed give 1030.
        return GetRealTimeSinceStart() + ConvertDateTimeInt(startStandardTime);
    }
    //获取DateTime类型的时间
    public static DateTime GetCurrenTimeByStandardTimeUseDateTime()
    {
        // Round-trips the stamp through a string into GetTime, which scales seconds to ticks.
        return GetTime(GetCurrentTimeByStandardTime().ToString());
    }

    //设置标准时间
    public static void SetStandardTime(DateTime dateTime)
    {
        // Sets both anchors together so later reads count from this moment.
        startStandardTime = dateTime;
        localStandardTime = System.DateTime.Now;
    }

    //获取现有的标准时间
    public static DateTime GetStandardTimeExist()
    {
        return startStandardTime;
    }
    public static int GetStandardTimeExistByTimeStamp()
    {
        // The anchor itself as a stamp, with no elapsed time added.
        return ConvertDateTimeInt(GetStandardTimeExist());
    }
    #endregion
}
