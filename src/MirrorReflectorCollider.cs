/*
 * EntityBase subclass adding no members; all behaviour comes from EntityBase.
 */
using UnityEngine;

public class MirrorReflectorCollider : EntityBase
{
}
