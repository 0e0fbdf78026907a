/*
 * Holds delegate types for parameterless, int and string callbacks.
 */
using UnityEngine;

public class CallBackUtil
{
    public delegate void SimpleCallBack();
    public delegate void IntCallBack(int value);
    public delegate void StringCallback(string value);
}
