using UnityEngine;

public class Rotator : MonoBehaviour
{
    // Döndürme hýzlarýný enspektörden ayarlayabilmek için
    public float x;
    public float y;
    public float z;

    /// <summary>
    /// Rotate takes degrees per frame, so the spin speed depends on frame rate.
    /// </summary>
    void Update()
    {
        // Döndürme olayını nesneye yansýtýyoruz
        transform.Rotate(x, y, z);
    }
}
