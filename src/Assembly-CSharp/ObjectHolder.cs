/*
 * Holds one shared set of fonts, one per language script, created by name when the class is first
 * used.
 */
using UnityEngine;

public class ObjectHolder
{
    public static readonly ObjectHolder Holder = new ObjectHolder();

    public Font commNormalAR = new Font("commNormalAR");
    public Font commNormalEnglish = new Font("commNormalEnglish");
    public Font commNormalKR = new Font("commNormalKR");
    public Font commNormalJP = new Font("commNormalJP");
    public Font commNormalHK = new Font("commNormalHK");
    public Font commNormalCN = new Font("commNormalCN");
}
