/*
 * Declares a MonoBehaviour with no members, so it adds no behavior.
 */
using Microsoft.Xbox;
using UnityEngine;
using UnityEngine.SceneManagement;
public class XboxSaveLoad : MonoBehaviour
{
}
