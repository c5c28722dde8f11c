/*
 * Holds the Yes and No buttons and the two profit labels that the confirmation mediator wires up
 * and fills.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class SpendSurvivorConfirmView : View
{
    public tk2dUIItem btnNo;
    public tk2dUIItem btnYes;

    public tk2dTextMesh lbCurrentProfit;
    public tk2dTextMesh lbProfitAfterPurchase;
}
