using UnityEngine;

// object to instantiate prefabs for validation markers
public class ValidationSpawner : MonoBehaviour
{
    // icons to show, index is passed into ShowValidation function
    public GameObject[] validation;
    
    // for destroys, etc.
    private GameObject indicator;
    
    // Start is called before the first frame update
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    
    // show the validation icon at the given index
    public void ShowValidation(int index)
    {
        // position: set to the spawner
        Vector3 position = transform.position;
        
        // use the index that it says you want
        indicator = Instantiate(validation[index], position, Quaternion.identity);

        // give it a set parent
        indicator.transform.SetParent(this.transform, true);
        
        // destroy it after 0.7 seconds
        Destroy(indicator, 0.7f);
    }
}
