// Global so that these win over System.ComponentModel's and take the project's own PropertyChangedEventArgs.
public delegate void PropertyChangedEventHandler (object sender, PropertyChangedEventArgs e);

public interface INotifyPropertyChanged
{
	event PropertyChangedEventHandler PropertyChanged;
}
