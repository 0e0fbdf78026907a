/*
 * Planting spot that holds one flower at a time. InitAtOnce wires the icon, collider and status
 * text once; Plant fills the slot, raises the flower info's plant count and adds the slot to
 * GardenManager.PlantSlotList, and Retrieve undoes each of those steps, so the two calls must
 * pair.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slot : Regist
{
    /// <summary>
    /// Retrieve leaves PlantFlowerInfo in place, so this keeps returning the last planted flower's
    /// ID.
    /// </summary>
    public int ID { get { return PlantFlowerInfo.ID; } }

    public bool lock_;
    public bool available;

    public bool Lock
    {
        get { return lock_; }
        set
        {
            lock_ = value;
            if (lock_)
            {
                Icon.SetActive(false);
            }
            else
            {
                Icon.SetActive(true);
            }
        }
    }

    public bool Available
    {
        set
        {
            // Setting true is ignored while a flower is planted; setting false always applies.
            if (value)
            {
                if (PlantFlower == null)
                {
                    available = value;
                }
            }
            else
            {
                available = value;
            }
        }
        get
        {
            return available;
        }
    }

    public int Index;

    [HideInInspector]
    public Flower PlantFlower;

    public TextMesh StatusTextMesh;

    [HideInInspector]
    public FlowerInfo PlantFlowerInfo;

    [HideInInspector]
    public GameObject Icon;

    [HideInInspector]
    public BoxCollider2D Collider;

    public override bool InitAtOnce()
    {
        if (base.InitAtOnce())
        {
            return true;
        }

        this.enabled = true;

        // Expects the icon as the first child and the status TextMesh as that icon's first child.
        Icon = transform.GetChild(0).gameObject;
        Collider = GetComponent<BoxCollider2D>();
        StatusTextMesh = transform.GetChild(0).GetChild(0).GetComponent<TextMesh>();

        LanguageManager.Add(StatusTextMesh, new MulLanStr(LanguageLabel.Object__SlotSign));

        return false;
    }

    public void Plant(FlowerInfo flowerInfo, bool anim)
    {
        PlantFlowerInfo = flowerInfo;
        // The collider stays off while the slot is occupied and is switched back on by Retrieve.
        Collider.enabled = false;

        Available = false;
        PlantFlowerInfo.PlantAmt++;
        PlantFlower = ResourceManager.GetFlower(flowerInfo, this, true);
        if (anim)
        {
            PlantFlower.PlayFlashLight();
        }

        GardenManager.PlantSlotList.Add(this);
    }

    public void Retrieve()
    {
        Collider.enabled = true;
        // Writes the field directly because the Available setter would ignore true while
        // PlantFlower is still set.
        available = true;

        PlantFlowerInfo.PlantAmt--;
        GardenManager.PlantSlotList.Remove(this);
        PlantFlower.RetrieveFlower();
        PlantFlower = null;
    }
}
