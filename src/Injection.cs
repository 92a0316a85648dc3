/*
 * Serializable name–GameObject pair that Unity can save and show in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class Injection
{
    public string      name;
    public GameObject  value;
}
