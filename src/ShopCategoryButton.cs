/*
 * One category tab of the shop. Click asks the ShopView singleton, cached in Awake, to switch to
 * m_Category, and SetActive swaps the tab between its active and inactive color and sprite.
 * SetNovelty shows or hides the new-content marker. Button and Image come from this object's own
 * components.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCategoryButton : MonoBehaviour
{
    public ShopView.EShopCategory m_Category = default;
    public Image m_Icon = default;
    public Sprite m_ActiveSprite = default;
    public Sprite m_InactiveSprite = default;
    public GameObject m_NoveltyIcon = default;
    public Color m_ActiveColor = default;
    public Color m_InactiveColor = default;

    private ShopView m_Shop = default;
    public Button Button { get; protected set; }
    public Image Image { get; protected set; }

    private void Awake()
    {
        m_Shop = SingletonMB<ShopView>.Instance;

        Button = GetComponent<Button>();
        Image = GetComponent<Image>();
    }

    public void SetNovelty(bool _Active)
    {
        m_NoveltyIcon.SetActive(_Active);
    }

    public void SetActive(bool _Active)
    {
        Image.color = _Active ? m_ActiveColor : m_InactiveColor;
        m_Icon.sprite = _Active ? m_ActiveSprite : m_InactiveSprite;
    }

    public void Click()
    {
        m_Shop.ChangeCategory(m_Category, false);
    }
}
