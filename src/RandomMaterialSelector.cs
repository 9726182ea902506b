/*
 * Each time the object is enabled, gives its particle renderer a material picked at random from
 * the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomMaterialSelector : MonoBehaviour
{
    public List<Material> materials = new List<Material>();

    private void OnEnable()
    {
        GetComponent<ParticleSystemRenderer>().material = materials[UnityEngine.Random.Range(0, materials.Count)];
    }
}
