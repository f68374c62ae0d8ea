/*
 * WarpIn subclass adding no members; behaviour comes entirely from WarpIn.
 */
using UnityEngine;

public class WarpInMovable : WarpIn {
    
}
