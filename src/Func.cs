/*
 * Declares an empty class named Func with no members.
 */
using UnityEngine;
using System;

class Func 
{
}
