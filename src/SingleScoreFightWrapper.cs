using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;
