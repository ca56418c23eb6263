/*
 * Empty behaviour: its Start, Update and Main methods do nothing.
 */
using UnityEngine;

public class MatTexture : MonoBehaviour {

    public void Start () {
    }

    public void Update () {
    }

    public void Main () {
    }
}
