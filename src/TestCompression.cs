/*
 * An empty MonoBehaviour whose Start and Update bodies do nothing.
 */
using UnityEngine;
using System.IO.Compression;

public class TestCompression : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }
}
