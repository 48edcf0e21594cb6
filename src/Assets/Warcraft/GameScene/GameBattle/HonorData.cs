/*
 * Plain holder for a single integer card cost, with no behaviour.
 */
using UnityEngine;

public class CardData
{
    public int Cost;
}
