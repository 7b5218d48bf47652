/*
 * Holds spell lists grouped by base and picks the active one from Game.c_Base in Awake; only bases
 * 4 and 6 are mapped.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellLists : MonoBehaviour
{

    public static SpellLists Ins;
    List<List<int>> cList;

    // ------- new lists -------
    List<List<int>> listBase4;
    List<List<int>> listBase5;
    public List<List<int>> listBase6;

    private void Awake()
    {
        Ins = this;
        setCurrentList(Game.c_Base);
    }

    private void Start()
    {
        cList = new List<List<int>>();
    }


    public void setCurrentList(int _listBase)
    {
        switch (_listBase)
        {
            case Game.BASE_4: cList = listBase4; break;
            case Game.BASE_6: cList = listBase6; break;
        }
    }
    

    public List<int> getRandomSpell()
    {
        // Random.Range with int bounds excludes the maximum, so any index from 0 to Count-1 of
        // listBase6 can be drawn, whatever the current list is.
        int number = Random.Range(0, listBase6.Count);
        return listBase6[number];
    }
    
}
