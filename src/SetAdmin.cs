/*
 * Manages the hero's outfit layers. Each animator in setListAnim carries a SetPart at the same
 * index. checkSet reads each slot's saved value from DataManager, then gives the part a silver or
 * gold sprite name or hides it. The other methods apply animations, visibility, hit flash and
 * speed to every layer at once. haveFullSilver and haveFullGold count owned parts from the same
 * saved data.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SetAdmin : MonoBehaviour {
    private int     robePos     = 1;
    private int     shirtPos    = 2;
    private int     staffPos    = 3;
    private int     hatPos      = 0;
    
    [Header("Set")]
    public List<Animator>           setListAnim;
    /// <summary>
    /// Parallel to setListAnim and rebuilt by setPartsList. Loops index both lists by the same i,
    /// so the counts must match.
    /// </summary>
    private List<SetPart>           setListPart;
    
    void Start () {
        setPartsList ();
    }

    public void checkSet () {
        setPartsList ();
        
        string _val = string.Empty;
        string _gold = string.Empty;
        string _silver = string.Empty;
        
        for (int i = 0; i < setListAnim.Count; i++) {
            // The save key is the hero id plus the slot's element id, with slots numbered from 1.
            _val = DataManager.Ins.getString (Game.getHeroId () + Game.getSetElementId (i+1));

            // Silver part ids are the slot number. Gold ids are offset by 4: slot 1 uses id 1 for
            // silver and id 5 for gold. The resulting name, like heroId_id, is what SetPart loads
            // from Resources.
            _silver = Game.getSetPartId (i + 1);
            _gold = Game.getSetPartId (i + 5);
            
            if (_val == Game.SILVER_PART_VAL) {
                setListPart [i].setPartName (Game.getHeroId () + "_" + _silver);
            } else if (_val == Game.GOLD_PART_VAL) {
                setListPart [i].setPartName (Game.getHeroId () + "_" + _gold);
            } else {
                setListPart [i].deactivatePart ();
            }
        }

        LevelManager.Ins.CurrentHero.mStaffMngr.checkStaff ();
    }

    public void playAnim (string _animName) {
        for (int i = 0; i < setListAnim.Count; i++) {
            setListAnim [i].gameObject.SetActive (true);
            setListPart [i].activatePart ();
            // Each layer is reactivated, then checkSet hides any unowned part again before the
            // animation starts. checkSet therefore runs once per layer.
            checkSet ();
            setListAnim [i].Play (_animName);
        }
    }
    
    public void hideSet () {
        for (int i = 0; i < setListAnim.Count; i++) {
            setListAnim [i].GetComponent <SpriteRenderer>().enabled = false;
        }
    }
    
    public void showSet () {
        for (int i = 0; i < setListAnim.Count; i++) {
            setListAnim [i].GetComponent <SpriteRenderer>().enabled = true;
        }
    }

    public void setPartsList () {
        if (setListPart != null) {
            setListPart.Clear ();
        }

        setListPart = new List<SetPart> ();

        for (int i = 0; i < setListAnim.Count; i++) {
            setListPart.Add (setListAnim [i].GetComponent <SetPart> ());
        }
    }

    public bool haveFullSilver () {
        int _count = 0;
        string _val = string.Empty;

        // The loop stops one short of the last entry, and three qualifying slots are enough. With
        // four layers, slots 1 to 3 are read. Gold parts also count toward silver.
        for (int i = 0; i < setListAnim.Count - 1; i++) {
            _val = DataManager.Ins.getString (Game.getHeroId () + Game.getSetElementId (i+1));
            
            if (_val == Game.SILVER_PART_VAL || _val == Game.GOLD_PART_VAL) {
                _count++;
            }
        }

        if (_count >= 3) {
            return true;
        }

        return false;
    }

    public bool haveFullGold () {
        int _count = 0;
        string _val = string.Empty;

        for (int i = 0; i < setListAnim.Count - 1; i++) {
            _val = DataManager.Ins.getString (Game.getHeroId () + Game.getSetElementId (i+1));
            
            if (_val == Game.GOLD_PART_VAL) {
                _count++;
            }
        }

        if (_count >= 3) {
            return true;
        }
        
        return false;
    }

    public void setHit () {
        for (int i = 0; i < setListAnim.Count; i++) {
            setListPart [i].setHit ();
        }
    }

    public void removeHit () {
        for (int i = 0; i < setListAnim.Count; i++) {
            setListPart [i].removeHit ();
        }
    }
    
    public void setAnimSpeed (float _speed) {
        for (int i = 0; i < setListAnim.Count; i++) {
            setListAnim [i].speed = _speed;
        }
    }

    public void refreshOutfit () {
        for (int i = 0; i < setListAnim.Count; i++) {
            setListPart [i].applyOutfit ();
        }
    }
}
