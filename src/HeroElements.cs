/*
 * Holds an inspector-assigned line material and ring sprite list. Start and Update are empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroElements : MonoBehaviour {
    [Header("Ring Images")]
    public Material             lineMat;
    
    [Header("Ring Images")]
    public List<Sprite>         ringImageList;
    
    void Start () {

    }

    void Update () {
        
    }
}
