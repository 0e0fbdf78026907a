/*
 * Keeps the static list of live robots, creates new ones up to a cap derived from the room size,
 * and advances each of them every update. AddRobot loads the shared robot config, evaluates the
 * cap formula and connects a new robot. Update and DeactivateAllRobots walk the list while
 * Robot.Remove takes items out of it. The CounterAction classes wrap a delegate so that only its
 * first Count invocations are forwarded.
 */
using System.Collections.Generic;
using UnityEngine;

public class RobotManager : Regist
{
    public static List<Robot> Robots = new List<Robot>();

    public static void AddRobot(int currentRobotAmt, long robotConfigID, bool randomPos, string nickname, List<string> dressdatas)
    {
        Robot.Init();
        int sfsRoomID = SFSManager.GardenSmartFox.PlazaRoomController.CurrentPlazaRoom.Id;
        int maxPlayer = SFSManager.GardenSmartFox.PlazaRoomController.CurrentRoomData.MaxPlayer;
        // The cap formula is evaluated with the variable p set to the room's MaxPlayer. For
        // example, if it evaluates to 4 and currentRobotAmt is 3, one more robot is created.
        int maxRobotAmt = (int)(Auxiliary.FmlParse(Robot.MaxRobotAmtFml, new string[] { "p", maxPlayer.ToString() }));
        if (currentRobotAmt < maxRobotAmt)
        {
            Robot robot = new Robot(robotConfigID, randomPos, nickname, dressdatas);
            robot.Connect(sfsRoomID, maxRobotAmt);
            Robots.Add(robot);
        }
    }
    public static void DeactivateAllRobots(bool delay)
    {
        for (int i = 0; i < Robots.Count; i++)
        {
            Robots[i].Deactivate(delay);
            if (delay == false)
            {
                // An immediate Deactivate removes the robot from Robots, so the index steps back
                // to reach the element that shifted into slot i.
                i--;
            }
        }
    }
    public void Update()
    {
        for (int i = 0; i < Robots.Count; i++)
        {
            if (Robots[i].Update() == true)
            {
                // The post-decrement uses slot i for the expiring robot and then steps back,
                // because its removal shifts the next robot into that slot.
                Robots[i--].Deactivate(false);
            }
        }
    }
}
public class CounterAction
{
    public int Count;
    public int Counter;
    public System.Action Action;

    public CounterAction(System.Action action, int count = 1)
    {
        this.Count = count;
        this.Action = action;
    }
    public void  Invoke()
    {
        // Counter increases on every call, but only the first Count calls are forwarded. With the
        // default Count of 1, later calls do nothing.
        if (this.Counter++ < this.Count)
            this.Action.Invoke();
    }
    /// <summary>
    /// The parent is taken by ref because += builds a new delegate, which must be written back to
    /// the caller's variable.
    /// </summary>
    public void  Bind(ref System.Action parent)
    {
        parent += this.Invoke;
    }
}
public class CounterAction<T>
{
    public int Count;
    public int Counter;
    public System.Action<T> Action;

    public CounterAction(System.Action<T> action, int count = 1)
    {
        this.Count = count;
        this.Action = action;
    }
    public void  Invoke(T t)
    {
        if (this.Counter++ < this.Count)
            this.Action.Invoke(t);
    }
    public void  Bind(ref System.Action<T> parent)
    {
        parent += this.Invoke;
    }
}
public class CounterAction<T1, T2>
{
    public int Count;
    public int Counter;
    public System.Action<T1, T2> Action;

    public CounterAction(System.Action<T1, T2> action, int count = 1)
    {
        this.Count = count;
        this.Action = action;
    }
    public void  Invoke(T1 t1, T2 t2)
    {
        if (this.Counter++ < this.Count)
            this.Action.Invoke(t1, t2);
    }
    public void  Bind(ref System.Action<T1, T2> parent)
    {
        parent += this.Invoke;
    }
}
