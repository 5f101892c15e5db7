/*
 * Makes the Android implementation the base for concrete store classes.
 */
using UnityEngine;

public abstract class InAppCore : InAppAndroid { }
