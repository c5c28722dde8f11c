/*
 * Int codes for the value types a property list entry can hold.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum ISD_PlistValueTypes:int {
    String        = 0,
    Integer       = 1,
    Float         = 2,
    Boolean       = 3,
    Array         = 4,
    Dictionary    = 5
}
