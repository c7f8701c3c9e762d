using UnityEngine;

namespace Extensions.MYGUI
{
    /// <summary>
    /// Метод, вызываемый при нажатии на кнопку
    /// </summary>
    /// <param name="index">Индекс кнопки</param>
    public delegate void ButtonClick(int index);

    /// <summary>
    /// Группа элементов GUI
    /// </summary>
    public interface IBunch
    {
        void OnGUI(GUIStyle style);
        IBunch Scale(Vector2 scaleVector);
        IBunch Move(Vector2 moveVector);
        /// <summary>
        /// Original holds the unscaled state, and MakeOriginal restores it after calls to Scale or
        /// Move.
        /// </summary>
        IBunch Original { get; }
        void MakeOriginal();
    }

    /// <summary>
    /// Действие кнопки
    /// </summary>
    public interface IButtonAction
    {
        void Click(int index);
    }

    /// <summary>
    /// Действие для массива кнопок
    /// </summary>
    public interface IButtonArrayAction : IButtonAction
    {
        int Actions { get; }
        void Click(int lineIndex, int index);
    }

    /// <summary>
    /// Действие для таблицы кнопок
    /// </summary>
    public interface IButtonTableAction : IButtonAction
    {
        int Columns { get; }
        int Rows { get; }
        void Click(int col, int row, int index);
    }

    /// <summary>
    /// Режим GUI
    /// </summary>
    public interface IGUIMode
    {
        void OnGUI();
        IGUIMode Scale(Vector2 scaleVector);
        IGUIMode Move(Vector2 moveVector);
        IGUIMode Original { get; }
        void MakeOriginal();
        /// <summary>
        /// Takes object so that any enum of screen formats can be passed in.
        /// </summary>
        bool SetScreenResolution(object ScreenID);
        void SetStyle(GUIStyle style);
    }

    /// <summary>
    /// Индексируемый объект
    /// </summary>
    public interface IIndexable<IndexType, ReturnType>
    {
        /// <summary>
        /// The IndexType parameter is not used by the indexer, which takes an int.
        /// </summary>
        ReturnType this[int index] { get; set; }
    }

    /// <summary>
    /// Объект, индексируемый целым числом
    /// </summary>
    public interface IIndexableInt<ReturnType>
    {
        ReturnType this[int index] { get; set; }
    }
}
