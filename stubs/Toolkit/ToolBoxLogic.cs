// Stands in for the toolkit's ToolBoxLogic namespace, which tipImg, TipImgJump, TopArea and numPos
// import but call nothing from.
namespace ToolBoxLogic
{
}
