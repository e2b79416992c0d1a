/*
 * Binary decision tree whose inner nodes hold a bool test and whose leaves hold actions. search
 * walks down from a node, going left on true and right on false, until it reaches a leaf, then
 * runs that leaf's action.
 */
using UnityEngine;

public class DecisionTree
{
    public delegate void Action();
    public delegate bool Decision();

    public Decision decision;
    public Action action;
    DecisionTree right;
    DecisionTree left;

    public DecisionTree()
    {
        right = null;
        left = null;
        decision = null;
        action = null;
    }

    public bool isLeaf()
    {
        return right == null && left == null;
    }

    public void setDecision(Decision d)
    {
        decision = d;
    }
    public void setAction(Action a)
    {
        // Uses +=, so repeated calls add more handlers to one leaf instead of replacing them.
        action += a;
    }
    public void setLeft(DecisionTree node)
    {
        left = node;
    }
    public void setRight(DecisionTree node)
    {
        right = node;
    }
    public void search()
    {
        if (isLeaf())
        {
            action();
        }
        else
        {
            if (decision())
            {
                left.search();
            }
            else
            {
                right.search();
            }
        }
    }


}
