using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemList : MonoBehaviour
{
    //구매 할인
    static float discount = 0.8f;

    // 아이템 리스트
    [SerializeField]
    private List<Item> items = new List<Item>();

    // 아이템 배열( 아이템의 종류는 여기가 추가 )
    [SerializeField]
    private GameObject[] prefabs;    

    public GameObject contents;

    private void Start()
    {
        if(tag == "Player")
        {
            InitPlayerItem();
        }
        else if(tag == "Shop")
        {
        InitShopItem();
        }

        GetComponent<ScrollRect>().verticalScrollbar.value = 1f;
    }

    private void InitPlayerItem()
    {
        int key = Item.ItemStyle.Length;

        for (int i = 0; i < key; ++i)
        {
            // 저장된 아이템 정보(string, int) 가져오기
            int itemCount = PlayerPrefs.GetInt(Item.ItemStyle[i]);

            // 개수가 1개 이상일 때
            if (0 < itemCount)
            {
                // 아이템 생성
                GameObject go = Instantiate(prefabs[i]);
                go.transform.SetParent(contents.transform, false);

                // 아이템 정보 저장
                Item item = go.GetComponent<Item>();
                item.ItemCount = itemCount;
                item.Price = (int)(item.Price * discount);

                // AddListener 판매를 위해 추가
                go.GetComponent<Button>().onClick.AddListener(() => { SellItem(go); });

                // 아이템 리스트에 넣기
                items.Add(item);
            }
        }
        AddScroll();
    }

    private void InitShopItem()
    {
        int key = Item.ItemStyle.Length;

        for(int i = 0; i < key; ++i)
        {
            // 아이템 생성
            GameObject go = Instantiate(prefabs[i]);
            go.transform.SetParent(contents.transform, false);

            // 아이템 정보 저장
            Item item = go.GetComponent<Item>();
            item.ItemCount = 0;

            //AddListener 구매를 위해 추가
            go.GetComponent<Button>().onClick.AddListener(() => { BuyItem(go); });

            // 아이템 리스트에 넣기
            items.Add(item);
        }

        AddScroll();
    }

    public void AddItem(string str)
    {
        // 아이템이 이미 있으면 갯수만 추가
        int itemCount = items.Count;
        for (int i = 0; i < itemCount; ++i)        
        {
            if (str == items[i].GetName())
            {
                ++items[i].ItemCount;
                PlayerPrefs.SetInt(str, items[i].ItemCount);
                return;
            }
        }

        // 그렇지 않으면 아이템 새롭게 추가
        int key = Item.ItemStyle.Length;

        for (int i = 0; i < key; ++i)
        {
            if (str == Item.ItemStyle[i])
            {
                // 아이템 생성
                GameObject go = Instantiate(prefabs[i]);
                go.transform.SetParent(contents.transform, false);

                // 아이템 정보 저장
                Item item = go.GetComponent<Item>();
                item.ItemCount = 1;
                item.Price = (int)(item.Price * discount);

                // AddListener 판매를 위해 추가
                go.GetComponent<Button>().onClick.AddListener(() => { SellItem(go); });

                // 아이템 리스트에 넣기
                items.Add(item);

                // 아이템 저장
                PlayerPrefs.SetInt(str, 1);
                break;
            }
        }

        AddScroll();

        GetComponent<ScrollRect>().verticalScrollbar.value = 1f;
    }

    private void AddScroll()
    {
        int childs = contents.transform.childCount;     // 개체 개수 가져옴
        int i = 0;

        contents.GetComponent<RectTransform>().sizeDelta = Vector2.zero;       // Vector2.zero -> new Vector2(0, 0)

        for (int j = 0; j < childs; ++j)
        {
            contents.GetComponent<GridLayoutGroup>().constraintCount = ++i;
            contents.GetComponent<RectTransform>().sizeDelta += new Vector2(0f, 50f);          // 한개 추가 될때마다 50만큼 추가
        }
    }

    private void BuyItem(GameObject obj)
    {
        Item item = obj.GetComponent<Item>();
        if(Manager<StateManager>.Instance.Gold < item.Price)
        {
            // 메세지 출력
            Manager<StateManager>.Instance.SetInfoText("금액이 부족합니다");
            return;
        }

        // 구매 가격 계산
        Manager<StateManager>.Instance.Gold -= item.Price;
        // 계산된 가격 저장
        PlayerPrefs.SetInt("Gold", Manager<StateManager>.Instance.Gold);

        // 아이템 추가
        GameObject tmp = GameObject.FindWithTag("Player");
        tmp.GetComponent<ItemList>().AddItem(item.GetName());
    }

    private void SellItem(GameObject obj)
    {
        Item item = obj.GetComponent<Item>();
        int itemCount = item.ItemCount;

        // 판매 검사
        if (0 < itemCount--)
        {
            // 가격 계산
            int calculatePrice = item.Price;

            // 개수 검사
            if (itemCount == 0)
            {
                Destroy(obj);
                items.Remove(item);                                             // item 개체를 삭제함
            }
            else
            {
                item.ItemCount = itemCount;
            }

            // 계산된 가격 저장
            Manager<StateManager>.Instance.Gold += calculatePrice;
            PlayerPrefs.SetInt("Gold", Manager<StateManager>.Instance.Gold);

            // 아이템 정보 저장
            PlayerPrefs.SetInt(item.GetName(), itemCount);
        }
    }
}
