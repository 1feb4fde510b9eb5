/*
 * Component holding two animation curves that are set in the Inspector.
 */
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;

public class MyCurve : MonoBehaviour
{
    public AnimationCurve curve1;
    public AnimationCurve curve2;
  
}
