/*
 * Bundles an Animator, a parameter name, and bool, int and float values.
 */
using UnityEngine;

struct AnimToSet {
    public Animator animator;
    public string name;
    public bool boolValue;
    public int intValue;
    public float floatValue;
}
