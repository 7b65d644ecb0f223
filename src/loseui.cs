/*
 * An empty script; the arena's round holds one as loserz.
 */
using UnityEngine;

public class loseui : MonoBehaviour {
}
