/*
 * Inventory categories with explicit values zero to three, fixed regardless of order.
 */
namespace game 
{
    public enum InventoryObjectType
    {
        BaseResource = 0,
        Hero = 1,
        SpendableItem = 2,
        NonSpendableItem = 3
    }    
}
