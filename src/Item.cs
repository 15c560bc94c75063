/*
 * Base for shop and inventory entries: subclasses supply a name and description, while the base
 * keeps a price and a count and writes each into its label when set. ItemStyle lists the four
 * saved keys in the order ItemList uses to index its prefab array.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Item : MonoBehaviour
{
    [SerializeField]
    private Text itemName;

    [SerializeField]
    private Text itemCount;
    private int count;

    [SerializeField]
    private Text itemPrice;
    [SerializeField]
    private int price;

    // 아이템 이름 정보를 가져오는 함수
    public abstract string GetName();
    // 아이템 정보를 가져오는 함수
    public abstract string GetInfo();

    // 아이템 가격 프로퍼티
    public int Price
    {
        get => price;

        set
        {
            price = value;
            itemPrice.text = price.ToString() + "원";
        }
    }

    private void Awake()
    {
        // Shows the serialized price before any setter runs; skipped when no price label is
        // assigned.
        if (itemPrice)
            itemPrice.text = price.ToString() + "원";
    }

    // 아이템 이름 프로퍼티
    public string ItemName
    {
        get => itemName.text;
        set => itemName.text = value;
    }

    // 아이템 개수 프로퍼티
    public int ItemCount
    {
        get => count;

        set
        {
            count = value;
            // A zero or negative count blanks the label instead of showing 0.
            if (count <= 0)
            {
                itemCount.text = "";
            }
            else
            {
                itemCount.text = count.ToString() + "개";
            }
        }
    }

    // 아이템 타입
    public static string[] ItemStyle = new string[] { "Oar(Clone)", "Sail(Clone)", "ShipHandle(Clone)", "Window(Clone)" };
}
