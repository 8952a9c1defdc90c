// Stand-in for DontGoThroughThing (a third-party script against fast objects passing through
// colliders): a replacement for this project, not the vendor's code. The game only holds a
// reference to it in inspector fields and calls nothing on it, so it does nothing.
using UnityEngine;

public class DontGoThroughThing : MonoBehaviour
{
}
