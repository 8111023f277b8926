/*
 * Holds an inspector-set colour list, strip object and id; its Start is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorPlate : MonoBehaviour {
     
    public List<Color> ColorArray;
    public GameObject ColorStrip;
    public int ColorID;
    // Use this for initialization
    void Start () {
        
    }

}
