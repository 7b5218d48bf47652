/*
 * Generates a random spell: a sequence of _numLines + 1 vertex numbers from 1 to _nBase, built by
 * drawing numbers and keeping only those that isValidVertex accepts.
 */
using UnityEngine;

public class SpellMaker : MonoBehaviour
{

    public static SpellMaker Ins;

    public SpellMaker()
    {
    }

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        int _nBase = 6;
        int _numLines = 3;
        int[] spell = getSpell(_nBase, _numLines);
        printArray(spell);
    }

    /// <summary>
    /// Rejects a number equal to the last filled entry or one found after index 0. The first vertex
    /// may return only as the final entry, and only in arrays longer than 3; e.g. {3,5,1,3} is
    /// allowed, but 3 at index 2 of {3,5,-1,-1} is rejected.
    /// </summary>
    private bool isValidVertex(int _num, int[] _arr)
    {
        int counterOfValids = 0;
        int oldIdx = _arr.Length - 1;
        int curIdx = -1;

        for (int i = 0; i < _arr.Length; i++)
        {
            if (_arr[i] != -1)
            {
                curIdx = _arr[i];
            }

            if (_num == _arr[i])
            {
                if (i != 0)
                {
                    return false;
                }
                counterOfValids++;
            }
        }
        if (_num == curIdx)
        {
            return false;
        }

        if (counterOfValids >= 1)
        {
            if (_arr.Length <= 3)
            {
                return false;
            }

            if (_arr[_arr.Length - 2] == -1)
            {
                return false;
            }
        }

        return true;
    }

    public int[] getSpell(int _nBase, int _numLines)
    {
        int idx = 0;
        int count = 0;
        // Caps the attempts at 100000; if the cap is reached, the unfilled entries stay -1.
        int maxBucleEntrance = 100000;
        int num = 0;
        int[] spell = new int[_numLines + 1];
        iniArray(spell);

        while (idx <= _numLines && count < maxBucleEntrance)
        {
            count++;
            num = Random.Range(1, _nBase + 1);
            if (!isValidVertex(num, spell))
            {
                continue;
            }

            spell[idx] = num;
            idx++;
        }

        printArray(spell);

        return spell;
    }

    void iniArray(int[] _arr)
    {
        for (int i = 0; i < _arr.Length; i++)
        {
            _arr[i] = -1;
        }
    }

    void printArray(int[] _arr)
    {
    }
}
