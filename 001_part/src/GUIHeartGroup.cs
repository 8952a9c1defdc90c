/*
 * A serializable MonoBehaviour with no members of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIHeartGroup : MonoBehaviour
{
}
