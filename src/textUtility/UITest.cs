/*
 * An EventSystem that logs 0 to the console on every frame update.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace textUtility
{
  public class UITest : EventSystem
  {
    protected override void Update()
    {
      base.Update();
      Debug.Log(0);
    }
  }
}
