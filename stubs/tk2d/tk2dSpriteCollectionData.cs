// Stand-in for tk2d's sprite collection (tk2dSpriteCollectionData): only named as a parameter type.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
