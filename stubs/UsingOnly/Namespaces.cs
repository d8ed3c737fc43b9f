// Stand-in for Control Freak 2 (ControlFreak2) and DOTween (DG.Tweening): the scripts only name these namespaces in `using`.
namespace ControlFreak2 { }
namespace DG.Tweening { }
