/*
 * Declares the player's resource store: adding income, optionally at a position for income text,
 * checking and paying a ResourceList price, counting by sprite, computing shortfalls and applying
 * bonuses.
 */
using UnityEngine;

namespace game 
{
    public interface IPlayerResourcesInterface
    {	
		ResourceList Resources { get; }	

		void AddResources(ResourceList res);
		void AddResources(ResourceList res, Vector3 incomeTextPos);		

        bool EnoughResources(ResourceList price);
		bool PayPrice(ResourceList price);

		int GetResourceCount(Sprite sprite);

		ResourceList LackingResources(ResourceList price);
        ResourceList ApplyAllResourceBonuses(ResourceList income);	
    }
}
