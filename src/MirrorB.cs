/*
 * Mirror subclass adding no members; behaviour comes entirely from Mirror.
 */
using UnityEngine;

public class MirrorB : Mirror {
}
