/*
 * Empty behaviour component with no fields or methods, only imports.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class README : MonoBehaviour
{
}
