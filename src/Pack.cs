/*
 * A store pack button that shows its split price and a value on Start; touching it does nothing.
 */
using UnityEngine;


public class Pack : MenuButton
{
    public TextMesh priceSmall;
    public TextMesh priceBig;
    public TextMesh _text_val1;
    public TextMesh currency;

    public int _val1;
      
    public int price;
    public ItemInStoreType type;

    public void setItem()
    {
        
        // The price is in hundredths: 1299 shows 99 small and 12 big, and 1205 shows 5 rather than
        // 05.
        priceSmall.text = (price % 100).ToString();
        priceBig.text = (price / 100).ToString();

        _text_val1.text = _val1.ToString();

    }


    void Start()
    {
        setItem();

    }
    void BuyCash()
    {

    }
    public override void OnTouch()
    {

    }


    void Update()
    {

    }
}
