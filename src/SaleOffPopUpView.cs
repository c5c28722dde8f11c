/*
 * Holds the sale-percent label and the purchasable item widget that the sale-off mediator fills
 * in.
 */
using VellaDor.Zombie;
using strange.extensions.mediation.impl;

public class SaleOffPopUpView : View
{
    public TMPro.TextMeshPro lbSaleText;
    public VellaDor.Zombie.IAPItem item;
}
