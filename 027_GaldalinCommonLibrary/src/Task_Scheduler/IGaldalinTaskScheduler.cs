/*
 * Task Scheduler operations on tasks and folders by name: create a task, read its properties,
 * change its start time, delete it, and list tasks and folders. Trigger, Task and TaskFolder come
 * from Microsoft.Win32.TaskScheduler, and Action is written fully qualified because System also
 * defines an Action type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.TaskScheduler;

namespace Galdalin.CommonLibrary.Task_Scheduler;

public interface IGaldalinTaskScheduler
{
	void CreateTask(string taskName, string taskFolderName, string description, List<Trigger> triggers, Microsoft.Win32.TaskScheduler.Action action);

	GaldalinTaskProperties GetTaskProperties(string taskName, string taskFolderName = "");

	void UpdateTaskStartTime(string taskName, string taskFolderName, DateTime newStartTime);

	void DeleteTask(string taskName, string taskFolderName);

	bool TaskExistInFolder(string taskName, string taskFolderName = "");

	List<string> TaskLocations(string taskName);

	List<Microsoft.Win32.TaskScheduler.Task> AllTask(string taskFolderName);

	void CreateTaskFolder(string taskFolderName);

	void DeleteTaskFolder(string taskFolderName);

	bool TaskFolderExist(string taskFolderName);

	List<TaskFolder> AllTaskFolders(string root = "");
}
