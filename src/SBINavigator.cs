namespace SpeedAccount
{
    // SBI証券のナビゲーターはまだないため、CodeMasterList.GetOuterCode の型の判定のためだけに宣言する
    public class SBINavigator { }
}
