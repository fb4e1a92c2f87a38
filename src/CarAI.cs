/*
 * Unity component whose Start and Update callbacks do nothing.
 */
using System;
using EVP;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarAI : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
