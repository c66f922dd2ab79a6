/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Core;
using UnityEngine.UI;

public class GoldCarDoJump : MonoBehaviour {
    
}
