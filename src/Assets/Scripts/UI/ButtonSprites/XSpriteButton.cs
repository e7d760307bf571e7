/*
 * Declares an empty class; the shown code gives it no members.
 */
using UnityEngine;

public class XSpriteButton {

}
