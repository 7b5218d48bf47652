/*
 * Decides whether a drawn sequence of node numbers traces the same shape as a target sequence.
 * isValid first rejects on length and on two shape traits: whether a sequence is closed (first
 * equals last, via isADonut) and whether any node repeats (hasADonut). For a closed target it
 * drops the closing node from both copies. foundASecond then finds a drawn position that holds the
 * target's first node and has the target's second node as its forward or backward neighbour. From
 * there, getNextPos walks the rest in that direction, wrapping only for closed shapes.
 */
using System;
using UnityEngine;

public class ShapeValidator : MonoBehaviour
{
    private static int[] drawNodes;
    private static int[] validNodes;
    public static ShapeValidator Instance; // METODO SINGLETON

    public ShapeValidator()
    {
    }
    private void Awake()
    {
        // METODO SINGLETON
        Instance = this;
    }


    // Use this for initialization
    void Start()
    {
        int testLength = 5;
        // Trazo de validación
        validNodes = new int[testLength];
        validNodes[0] = 1;
        validNodes[1] = 4;
        validNodes[2] = 2;
        validNodes[3] = 5;
        validNodes[4] = 1;
        printArray(validNodes, "Trazo validación");

        // Trazo realizado
        drawNodes = new int[testLength];
        drawNodes[0] = 2;
        drawNodes[1] = 4;
        drawNodes[2] = 1;
        drawNodes[3] = 5;
        drawNodes[4] = 2;
        printArray(drawNodes, "Trazo realizado");

        // With these arrays isValid returns true: both reduce to {1,4,2,5} and {2,4,1,5}, node 1
        // sits at drawn index 2, its backward neighbour 4 matches, and walking backwards with
        // wraparound gives 2 and then 5.
        isValid(validNodes, drawNodes);
    }

    /// <summary>
    /// Builds a " - "-separated string of the values, e.g. {1,4,2} gives "1 - 4 - 2"; the separator
    /// is skipped after the last element.
    /// </summary>
    private static void printArray(int[] _arr, string _name)
    {
        string auxStr = string.Empty;
        for (int i = 0; i < _arr.Length; i++)
        {
            auxStr += _arr[i];
            if (i == _arr.Length - 1)
            {
                continue;
            }

            auxStr += " - ";
        }
    }

    private static bool isADonut(int[] _nodes)
    {
        return _nodes[0] == _nodes[_nodes.Length - 1];
    }

    /// <summary>
    /// Pairwise scan that returns true at the first value seen twice, so every closed sequence of
    /// two or more elements also counts.
    /// </summary>
    private static bool hasADonut(int[] _nodes)
    {
        int currNum = -1;
        for (int i = 0; i < _nodes.Length; i++)
        {
            currNum = _nodes[i];
            for (int j = i + 1; j < _nodes.Length; j++)
            {
                if (currNum == _nodes[j])
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Tries the forward neighbour of _idx first and then the backward one, and reports the
    /// matching direction through _backwards, so forward wins when both match; positions of -1 or
    /// Length from open shapes are skipped.
    /// </summary>
    private static bool foundASecond(int[] _validNodes, int[] _drawNodes, int _idx, bool _hasDonut, ref bool _backwards)
    {
        if (_idx == -1)
        {
            return false;
        }

        int nextVertex = getNextPos(_idx, _drawNodes, false, _hasDonut);
        if (nextVertex != -1 && nextVertex < _drawNodes.Length)
        {
            if (_drawNodes[nextVertex] == _validNodes[1])
            {
                _backwards = false;
                return true;
            }
        }

        nextVertex = getNextPos(_idx, _drawNodes, true, _hasDonut);
        if (nextVertex != -1 && nextVertex < _drawNodes.Length)
        {
            if (_drawNodes[nextVertex] == _validNodes[1])
            {
                _backwards = true;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when the lengths match and every position holds the same value; unlike isValid, no
    /// rotation or reversal is accepted.
    /// </summary>
    public static bool isValidInOrder(int[] _validNodes, int[] _drawNodes)
    {
        int result = 0;
        if (_validNodes.Length != _drawNodes.Length)
        {
            return false;
        }

        for (int i = 0; i < _validNodes.Length; i++)
        {
            if (_validNodes[i] != _drawNodes[i])
            {
                result++;
            }
        }

        if (result == 0)
        {
            return true;
        }

        return false;
    }

    public static bool isValid(int[] _validNodes, int[] _drawNodes)
    {
        if (_validNodes.Length != _drawNodes.Length)
        {
            return false;
        }

        // validate if it is a donut.
        bool vIsADonut = isADonut(_validNodes);

        if (vIsADonut && !isADonut(_drawNodes))
        {
            return false;
        }

        // validate if it has a donut.
        bool vHasADonut = hasADonut(_validNodes);

        if (vHasADonut && !hasADonut(_drawNodes))
        {
            return false;
        }

        if (vIsADonut)
        {
            Console.WriteLine("Si es Dona...");
            // Array.Resize replaces only the local parameter references, so the callers' arrays
            // are untouched; keeping the closing node would make the wraparound walk meet it
            // twice.
            Array.Resize(ref _validNodes, _validNodes.Length - 1);
            printArray(_validNodes, "Reducido validación");

            Array.Resize(ref _drawNodes, _drawNodes.Length - 1);
            printArray(_drawNodes, "Reducido realizado");
        } else {
            Console.WriteLine("No es Dona...");
        }

        if (vHasADonut) {
            Console.WriteLine("Si tiene Dona...");
        } else {
            Console.WriteLine("No tiene Dona...");
        }

        // get the 2nd element
        bool foundStartPoint = false;
        bool backwards = true;
        int firstVertex = _validNodes[0];
        int drawIdx = -1;
        int drawnVertex = -1;

        // Stops at the first occurrence of the target's first node whose neighbour matches the
        // second node; backwards then holds the direction that matched.
        for (int i = 0; i < _drawNodes.Length; i++)
        {
            drawnVertex = _drawNodes[i];

            if (firstVertex == drawnVertex)
            {
                drawIdx = i;
                if (foundASecond(_validNodes, _drawNodes, drawIdx, vIsADonut, ref backwards))
                {
                    foundStartPoint = true;
                    break;
                }
            }
        }

        // has found the 2nd element
        if (!foundStartPoint)
        {
            return false;
        }

        // Steps onto the position that matched the second node, so the loop below compares from
        // the third node on.
        drawIdx = getNextPos(drawIdx, _drawNodes, backwards, vIsADonut);

        // check the last nodes
        for (int i = 2; i < _validNodes.Length; i++)
        {
            drawIdx = getNextPos(drawIdx, _drawNodes, backwards, vIsADonut);

            // On an open shape getNextPos can step to -1 or Length, which counts as a mismatch.
            if (drawIdx == -1 || drawIdx >= _drawNodes.Length)
            {
                return false;
            }

            drawnVertex = _drawNodes[drawIdx];
            if (drawnVertex != _validNodes[i])
            {
                return false;
            }

        }

        return true;
    }

    /// <summary>
    /// Moves one step forward or backward, wrapping between the last index and 0 only when
    /// _hasDonut is set; otherwise it can return -1 or _array.Length, and callers range-check that.
    /// </summary>
    private static int getNextPos(int _curPos, int[] _array, bool _backWards, bool _hasDonut)
    {
        if (!_backWards)
        {
            if (_curPos == _array.Length - 1 && _hasDonut)
            {
                return 0;
            }

            return _curPos + 1;
        }
        else
        {
            if (_curPos == 0 && _hasDonut)
            {
                return _array.Length - 1;
            }

            return _curPos - 1;
        }
    }
}
