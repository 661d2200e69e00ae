using UnityEngine;

/**
 * Marks the open character box's drop area: a character let go over it goes back into the box
 */
public class CharactersBoxScenarioController : MonoBehaviour {
}
