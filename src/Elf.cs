/*
 * Elf component on a child of the pooled elf root. Save removes that root from its ParentFlower's
 * list, so ParentFlower must be set first, and then hands the root to ResourceManager.Save.
 */
using UnityEngine;
using System.Collections.Generic;
public class Elf : Regist
{
	public Flower ParentFlower;
	public Animator Animator;
	public Transform ElfRoot;
    public void Save()
    {
		ParentFlower.ElfList.Remove(ElfRoot);
        ResourceManager.Save(ElfRoot,false);
    }
    public override bool InitAtOnce()
    {
        if(base.InitAtOnce())
        {
            return true;
        }
        ElfRoot=transform.parent;
        Animator=GetComponent<Animator>();
        return false;
    }
}
