/*
 * Declares an empty class with no members and no MonoBehaviour base.
 */
using UnityEngine;

public class GameUIMatchmakerScene
{
}
