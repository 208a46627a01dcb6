// Stand-in for DOTween (DG.Tweening): NewHelp imports the namespace and calls nothing from it.
namespace DG.Tweening { }
