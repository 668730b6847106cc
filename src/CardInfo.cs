using UnityEngine;
using ZalveNix;

/// <summary>
/// Card infomation on each card prefab.
/// </summary>
public class CardInfo : MonoBehaviour
{
    public int cardIndex;

    /// <summary>
    /// cardIndex is a position in CardStore.cards; out of range throws.
    /// </summary>
    public Card GetCard() {
        return CardStore.Instance.cards[cardIndex];
    }
}
