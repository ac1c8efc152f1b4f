/*
 * Static helpers that return the entries sharing a collection's ChargersA (empty when there is no
 * parser) and the first scene object of a given type.
 */
using UnityEngine;
using Framework;
using System.Linq;

public class ChargersUtils : MonoBehaviour {
	
	public static ChargersCollections[] GetChargersCollection (ChargersCollections chargers){

        if (GS.resourceParser == null){
            return new ChargersCollections[0];
        }

        return GS.resourceParser.ChargersCollections.Where(ci => ci.ChargersA == chargers.ChargersA).ToArray();

    }

    public static T InstanceOf<T>()
    {
        return (T)(object)FindObjectOfType(typeof(T));
    }

}
