/*
 * Serializable data holding an id, a star unlock cost, a display name and a prefab, which can be
 * set in the Inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public struct BallsData
{
    public int id;

    public int starsToUnlock;

    public string name;

    public GameObject prefab;
}
