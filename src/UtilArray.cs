using UnityEngine;

public class UtilArray : MonoBehaviour {

	public static void ShuffleArray(Object[] arr){
		
		for(int i=(arr.Length - 1 );i>0;i--){
			// The integer Range excludes its maximum, so i + 1 lets an element stay in its slot.
			int swapCellIndex = Random.Range(0,i+1);
			Object tempCell = arr[i];
			arr[i] = arr[swapCellIndex];
			arr[swapCellIndex] = tempCell;
		}
	}
	
	public static void ShuffleArray<T>(T[] arr){
		// Runs down to i = 0, where Range(0,1) returns 0, a swap with itself.
		for(int i=(arr.Length - 1 );i>=0;i--){
			int swapCellIndex = Random.Range(0,i+1);
			T tempCell = arr[i];
			arr[i] = arr[swapCellIndex];
			arr[swapCellIndex] = tempCell;
		}
	}
}
