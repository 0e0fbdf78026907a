/*
 * Holds an AssetBundleRequest together with a UnityAction callback as two public fields.
 */
using UnityEngine;
using UnityEngine.Events;

public class AsyncRequest
{
    public UnityAction Callback;
    public AssetBundleRequest Request;
}
