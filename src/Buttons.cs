using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both public fields are overwritten in Start by name lookups, so Inspector assignments do not
/// persist.
/// </summary>
public class Buttons : MonoBehaviour
{
    // validation to spawn when a "String" is given
    public ValidationSpawner validationSpawner;
    
    // strip generator
    public StripGenerator stripGenerator;

    // scorekeeper
    private ScoreKeeper scoreKeeper;

    // Start is called before the first frame update
    void Start()
    {
        // find validation spawner, strip generator
        validationSpawner = GameObject.Find("Validation Spawner").GetComponent<ValidationSpawner>();
        stripGenerator = GameObject.Find("StripGenerator").GetComponent<StripGenerator>();
        
        // find scorekeeper
        scoreKeeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
