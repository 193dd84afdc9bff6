/*
 * Keeps the user's name, vibration setting and currency in static PersistentVariable fields that
 * are created lazily on first get or set. Currency changes go through SetCurrencyTo, which stores
 * the value, raises OnCurrencyChange and optionally updates the CurrencyView with the old and new
 * amounts.
 */
using Dalmevan;
using Dalmevan.LevelViews;

public class UserInfo : SingletonMB<UserInfo> {
    public delegate void OnCurrencyChangeEvent(int _Value);

    #region Event

    /// <summary>
    /// A public delegate field rather than an event, so outside code can invoke or replace it. It
    /// receives the new total, not the change.
    /// </summary>
    public OnCurrencyChangeEvent OnCurrencyChange;

    #endregion

    #region Private Fields

    #region Nickname

    private const string c_DefaultName = "You";
    private const string c_NamePrefKey = "userName";
    /// <summary>
    /// Static, so every UserInfo shares it. The first access reads the stored value or falls back
    /// to the default.
    /// </summary>
    public static PersistentVariable<string> s_PersistentNickname;

    #endregion

    #region Vibration

    private const bool c_DefaultVibration = true;
    private const string c_VibrationPrefKey = "vibration";
    public static PersistentVariable<bool> s_PersistentVibration;

    #endregion

    #region Currency

    private const int c_DefaultCurrency = 0;
    private const string c_CurrencyPrefKey = "currency";

    private CurrencyView m_CurrencyView = null;

    public static PersistentVariable<int> s_PersistentCurrency;

    #endregion

    #endregion

    // Properties

    #region Nickname

    public string Name {
        get {
            if(s_PersistentNickname == null) {
                // The default name is the localized "UI_Player" text, resolved when the variable
                // is first created.
                s_PersistentNickname = new PersistentVariable<string>(c_NamePrefKey, RunTimeLocalization.GetTranslation("UI_Player"));
            }

            return s_PersistentNickname.Value;
        }
        set {
            if(s_PersistentNickname == null) {
                s_PersistentNickname = new PersistentVariable<string>(c_NamePrefKey, RunTimeLocalization.GetTranslation("UI_Player"));
            }
            s_PersistentNickname.Value = value;
        }
    }

    #endregion

    #region Vibration

    public bool IsVibration {
        get {
            if(s_PersistentVibration == null) {
                s_PersistentVibration = new PersistentVariable<bool>(c_VibrationPrefKey, c_DefaultVibration);
            }

            return s_PersistentVibration.Value;
        }
        set {
            if(s_PersistentVibration == null) {
                s_PersistentVibration = new PersistentVariable<bool>(c_VibrationPrefKey, c_DefaultVibration);
            }
            s_PersistentVibration.Value = value;
        }
    }

    #endregion

    #region Currency

    /// <summary>
    /// The CurrencyView singleton is fetched on first use and then cached.
    /// </summary>
    private CurrencyView CurrencyView {
        get {
            if(m_CurrencyView == null) {
                m_CurrencyView = SingletonMB<CurrencyView>.Instance;
            }

            return m_CurrencyView;
        }
    }

    public int Currency {
        get {
            if(s_PersistentCurrency == null) {
                s_PersistentCurrency = new PersistentVariable<int>(c_CurrencyPrefKey, c_DefaultCurrency);
            }
            return s_PersistentCurrency.Value;
        }
        // The setter does not create the variable. It relies on the getter having run first, as
        // SetCurrencyTo does by reading Currency before assigning it.
        private set {
           s_PersistentCurrency.Value = value;
        }
    }

    #endregion

    // Public Methods

    /// <summary>
    /// Update UserInfo Currency Value and Display it with Animation if chosen
    /// </summary>
    public void SetCurrencyTo(int _Value, bool _IsDisplayed = true, bool _Animate = false) {
        // Reading the old value here also makes sure s_PersistentCurrency exists before the
        // private setter runs.
        int initialValue = Currency;
        Currency = _Value;
        // The event fires even when _IsDisplayed is false.
        OnCurrencyChange?.Invoke(_Value);

        // Do we display with animation or divectly switch value in UI
        if (_IsDisplayed) {
            CurrencyView.SetCurrency(initialValue, _Value, _Animate);
        }
    }

    /// <summary>
    /// Add Currency Method
    /// </summary>
    public void AddCurrency(int _Addition, bool _IsDisplayed = true, bool _Animate = false) {
        // For example, 150 plus 200 calls SetCurrencyTo(350). A negative addition subtracts, and
        // no lower bound is applied here.
        this.SetCurrencyTo(this.Currency + _Addition, _IsDisplayed, _Animate);
    }
}
