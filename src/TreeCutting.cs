/*
 * Replaces the standing tree with its cut version when TreeHitted is called: it shows the cut
 * tree, the balance object and the level finisher, and hides the original tree and the arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeCutting : MonoBehaviour {
    public GameObject cuttedTree;
    public GameObject balanceObj;
    public GameObject levelFinisher;
    public GameObject treeToBeCutted;
    public GameObject arrow;

    public void TreeHitted()
    {
        cuttedTree.SetActive(true);
        balanceObj.SetActive(true);
        levelFinisher.SetActive(true);
        treeToBeCutted.SetActive(false);
        arrow.SetActive(false);
    }

    IEnumerator ShowTreeCuttingAnim()
    {
        yield return new WaitForSeconds(2);
    }
}
