using UnityEngine;

public class Rotator : MonoBehaviour
{
    // Döndürme hızlarını enspektörden ayarlayabilmek için
    public float x;
    public float y;
    public float z;

    /// <summary>
    /// The speeds are degrees per second, so the spin speed does not depend on frame rate.
    /// </summary>
    void Update()
    {
        // Döndürme olayını nesneye yansıtıyoruz
        transform.Rotate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
    }
}
