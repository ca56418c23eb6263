using UnityEngine;

/// <summary>
/// Deals each card twice onto twenty shuffled places in a 4 by 5 grid, 1.2 apart.
/// </summary>
public class cardGenerator20 : MonoBehaviour {

    // card locations, array to randomize
    public UnityScript.Lang.Array cardLocations = new UnityScript.Lang.Array(new object[]{
        new Vector3(-1.8f, 0, 0), new Vector3(-0.6f, 0, 0), new Vector3(0.6f, 0, 0), new Vector3(1.8f, 0, 0),
        new Vector3(-1.8f, 0, -1.2f), new Vector3(-0.6f, 0, -1.2f), new Vector3(0.6f, 0, -1.2f), new Vector3(1.8f, 0, -1.2f),
        new Vector3(-1.8f, 0, -2.4f), new Vector3(-0.6f, 0, -2.4f), new Vector3(0.6f, 0, -2.4f), new Vector3(1.8f, 0, -2.4f),
        new Vector3(-1.8f, 0, -3.6f), new Vector3(-0.6f, 0, -3.6f), new Vector3(0.6f, 0, -3.6f), new Vector3(1.8f, 0, -3.6f),
        new Vector3(-1.8f, 0, -4.8f), new Vector3(-0.6f, 0, -4.8f), new Vector3(0.6f, 0, -4.8f), new Vector3(1.8f, 0, -4.8f),  
    });

    // this is the array that gets the pre-defined array of cards
    public GameObject allCards;

    // parent object
    public GameObject parentObject;

    // shadow plane
    public GameObject shadowPlane;

    /// <summary>
    /// Scratch slot for both swaps, holding a card or a Vector3 in turn.
    /// </summary>
    public object usedCardLocation;

    // used to determine the unique number of cards
    public UnityScript.Lang.Array uniqueCard = new UnityScript.Lang.Array();

    public void Start () {

        // get the predefined cards from the scene/level
        uniqueCard = GameObject.FindGameObjectsWithTag("Cards");
    

        // randomize the cards by splicing them up
        for (var i = 0; i < uniqueCard.length; i++) {
            // Integer Random.Range excludes the upper bound, so this picks from i to length - 1, a
            // Fisher-Yates shuffle. Only the first ten are dealt.
            var uniqueCardSpliceOne= Random.Range(i , uniqueCard.length);
            usedCardLocation = uniqueCard[i];
            uniqueCard[i] = uniqueCard[uniqueCardSpliceOne];
            uniqueCard[uniqueCardSpliceOne] = usedCardLocation;

        }

        // Place i is swapped in just before use. i / 2 gives places 0 and 1 the first card, 2 and
        // 3 the second, so fewer than ten tagged cards fails.
        for (var i = 0; i < cardLocations.length; i++) {
            
            // do as if for cardLocationRandom
            var cardLocationRandom = Random.Range(i , cardLocations.length);
            usedCardLocation = cardLocations[i];
            cardLocations[i] = cardLocations[cardLocationRandom];
            cardLocations[cardLocationRandom] = usedCardLocation;
            
  

            // instantiate the cards and any shadow planes they may have
            GameObject card = (GameObject)Instantiate ((Object)uniqueCard[i / 2], new Vector3(0, 0, 0), Quaternion.identity);
            GameObject cardShadowPlane = (GameObject)Instantiate (shadowPlane, new Vector3(0, -0.05f, 0), Quaternion.identity);
            // Both clones are parented to this, so placing it moves card and shadow together.
            GameObject cardParent = (GameObject)Instantiate (parentObject, new Vector3(0, 0, 0), Quaternion.identity);

            // assign parents
            card.transform.parent = cardParent.transform;
            cardShadowPlane.transform.parent = cardParent.transform;

            // assign positions for the parents
            cardParent.transform.position = (Vector3)cardLocations[i];

        }
        // destroy the card location initializer
        Destroy(allCards, 0.1f); 
    }
    public void Main () {
    }
}
