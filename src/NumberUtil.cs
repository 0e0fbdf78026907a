/*
 * Numeric helpers for Unity code: degree and radian conversion, clamping, stepping an angle toward
 * a target along the shorter arc, 2D and 3D distances, and text formatting of durations,
 * percentages and thousand groups. getCloseToTargetAngle depends on corverAngleBetween to bring
 * both angles into -180 to 180 before comparing them.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberUtil
{
    #region 角度弧度转换
    public static float angleToRadian(float angle)
    {
        // For example, 90 degrees gives about 1.5708 radians.
        return angle / 180f * Mathf.PI;
    }

    public static float radianToAngle(float radian)
    {
        return radian / Mathf.PI * 180f;
    }
    #endregion

    #region 获取弧度值
    public static float getRadianByATan(float targetX, float targetY, float originX, float originY)
    {
        float relative_x = targetX - originX;
        float relative_y = targetY - originY;
        // Atan2 takes y first and returns radians in -π to π; a target at (0, 1) from the origin
        // (0, 0) gives π/2.
        return Mathf.Atan2(relative_y, relative_x);
    }
    #endregion

    #region 根据边界值范围化一个值
    public static float forceBetween(float origin, float min, float max)
    {
        // min is checked first, so when min is greater than max the result is min.
        if (origin < min)
        {
            return min;
        }
        if (origin > max)
        {
            return max;
        }

        return origin;
    }

    public static int forceBetween(int origin, int min, int max)
    {
        if (origin < min)
        {
            return min;
        }
        if (origin > max)
        {
            return max;
        }

        return origin;
    }

    public static float getCloseToTargetAngle(float origin, float target, float step)
    {
        origin = corverAngleBetween(origin, -180, 180);
        target = corverAngleBetween(target, -180, 180);

        // With both angles in -180 to 180, a raw difference above 180 means the shorter way
        // crosses the ±180 seam.
        float diff = Mathf.Abs(target - origin);
        // Snaps onto the target when it is within one step either way around, for example 178 and
        // -179 with step 5 (diff 357).
        if (diff <= step || diff >= 360 - step)
        {
            origin = target;
        }
        else if (target > origin)
        {
            if (target - origin > 180)
            {
                // For example, origin 170, target -170, step 5: diff 340 is above 180, so origin
                // rises to 175, and the next call wraps it back into range.
                origin -= step;
            }
            else
            {
                origin += step;
            }
        }
        else
        {
            if (origin - target > 180)
            {
                origin += step;
            }
            else
            {
                origin -= step;
            }
        }

        return origin;
    }

    /// <summary>
    /// Adds or removes whole turns until the angle is inside the bounds, for example -190 becomes
    /// 170.
    /// </summary>
    public static float corverAngleBetween(float angle, float min, float max)
    {
        if (angle < min)
        {
            for (; angle < min; angle += 360)
            {
            }
        }
        else if (angle > max)
        {
            for (; angle > max; angle -= 360)
            {
            }
        }

        return angle;
    }
    #endregion

    #region 两向量的距离
    public static float distanceVector2(Vector2 origin, Vector2 target)
    {
        return Vector2.Distance(origin, target);
    }

    public static float distanceVector3(Vector3 origin, Vector3 target, bool ignoreY = false)
    {
        if (ignoreY)
        {
            // Vector3 is a struct, so zeroing y here only changes the local copies and measures
            // distance in the XZ plane.
            origin.y = target.y = 0;
        }

        return Vector3.Distance(origin, target);
    }
    #endregion

    #region 时间格式化
    public static string getTimeString(float seconds, bool enableHour = true)
    {
        bool timeReversal = false;
        if (seconds < 0)
        {
            timeReversal = true;
            seconds = -seconds;
        }

        // The fractional part is truncated, so 59.9 seconds shows as 59.
        int intSeconds = (int)seconds;

        // Example: 3725 s with hours gives hours 1, remaining 125, minutes 2, seconds 5, so
        // "01:02:05".
        int hours = enableHour ? intSeconds / 3600 : 0;
        int remainSeconds = enableHour ? (intSeconds % 3600) : intSeconds;
        int minutes = remainSeconds / 60;
        remainSeconds %= 60;

        // Prefixing "00" and keeping the last two characters pads to two digits, so 7 becomes
        // "07".
        string strH = enableHour ? "00" + hours : string.Empty;
        string strM = "00" + minutes;
        string strSecond = "00" + remainSeconds;

        string res = string.Empty;
        if (enableHour)
        {
            res = strH.Substring(strH.Length - 2, 2) + ":" + strM.Substring(strM.Length - 2, 2) + ":" + strSecond.Substring(strSecond.Length - 2, 2);
        }
        else
        {
            // Without hours, minutes are not wrapped at 60, so 4500 s gives "75:00".
            res = minutes.ToString("00") + ":" + strSecond.Substring(strSecond.Length - 2, 2);
        }

        if (timeReversal == true)
        {
            res = "-" + res;
        }

        return res;
    }
    #endregion

    #region 数值文本格式化

    public static string GetPercentText(double value, int digits)
    {
        // Example: 0.5 with 0 digits gives "50%"; ToString uses the current culture's decimal
        // separator.
        string str = System.Math.Round(value * 100, digits).ToString();
        return str + "%";
    }

    public static string AddThousandSplit(int value)
    {
        List<string> arr = new List<string>();
        // Takes groups of three digits from the right and inserts each at the front, so 1234567
        // yields groups 1, 234, 567 joined by spaces; 0 still yields one group because the loop
        // runs at least once.
        do
        {
            int v = value % 1000;
            value /= 1000;
            if (value > 0)
            {
                // FillZero is applied to every group except the leftmost one.
                arr.Insert(0, v.FillZero(3));
            }
            else
            {
                arr.Insert(0, v.ToString());
            }
        } while (value != 0);

        return StringUtil.Join(arr, " ");
    }
    #endregion
}
