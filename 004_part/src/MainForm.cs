internal class MainForm : DialogBase
{
}
