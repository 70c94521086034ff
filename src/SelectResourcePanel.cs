using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class SelectResourcePanel : MonoBehaviour
{
    public int index;
    public Button btn;
    public Image resourceImage;
    public Text resourceText;
    // Start is called before the first frame update
    void Start()
    {
        index = transform.GetSiblingIndex();

        // The panel's sibling index must be below the nine entries or ElementAt throws.
        resourceImage.sprite = ResourcesManager.instance.ResourcesSprites.Values.ElementAt(index);
        resourceText.text = ResourcesManager.instance.ResourcesSprites.Keys.ElementAt(index);

        btn.onClick.AddListener(() =>
        {
            // The index is read from the field when the button is clicked.
            Market.instance.changeSelectedResource(index);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
