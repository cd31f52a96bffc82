// Stand-in for LeanTween's LeanTweenType: the eases the game names.
public enum LeanTweenType
{
    linear,
    easeInOutBack
}
