/*
 * One flat list of creature types, covering animals, humans and Gang.
 */
using UnityEngine;

public enum NPCType
{
    Rat, 
    Rabbit, 
    Alcatraz, 
    Deer, 
    Raven, 
    Magpie, 
    Fox, 
    Boar, 
    Bear, 
    Wolf, 
    Horse, 
    Snake, 
    Chicken, 
    Goat, 
    Man, 
    Wizard, 
    Eagle, 
    Cat, 
    Pig, 
    Cow, 
    Gang,
}
