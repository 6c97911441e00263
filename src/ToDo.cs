/// <summary>
/// One to-do task; tasks with the same Title form one group. It must stay a class, because
/// ToDoAppControl sets IsAchieved on the list items in a foreach. Sorting puts open tasks before
/// achieved ones, each part by ToDoIndex, so finished groups sink to the bottom of the list.
/// </summary>
public class ToDo : System.IComparable<ToDo>, ICloneable<ToDo>
{
	public string Title;
	public string Content;
	public int ToDoIndex;
	public bool IsAchieved;

	public ToDo(string newTitle, string newContent, int newIndex, bool newAchieved)
	{
		Title = newTitle;
		Content = newContent;
		ToDoIndex = newIndex;
		IsAchieved = newAchieved;
	}

	public ToDo Clone()
	{
		return new ToDo(Title, Content, ToDoIndex, IsAchieved);
	}

	public int CompareTo(ToDo other)
	{
		if (IsAchieved != other.IsAchieved)
		{
			return IsAchieved ? 1 : -1;
		}
		return ToDoIndex.CompareTo(other.ToDoIndex);
	}

	public override string ToString()
	{
		return Title + "," + Content + "," + ToDoIndex + "," + IsAchieved;
	}
}
