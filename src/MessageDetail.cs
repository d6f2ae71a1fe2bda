/*
 * Pairs a title with a message, both empty by default, kept serialized but hidden from the Unity
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class MessageDetail
{   
	
	[HideInInspector]
	public string Title;	
	[HideInInspector]
	public string Message;
    public MessageDetail() 
	{
		Title = string.Empty;
		Message = string.Empty;
	}
	
	public MessageDetail(string title, string message)
	{
		Title = title;
		Message = message;
        }
	
    ~MessageDetail()
	{
	}
	
}
