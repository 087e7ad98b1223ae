/*
 * Declares the contracts of the command layer: ICommand holds an enabled flag, an OnCreate step
 * that receives the controller's hook object, and Execute. ITool adds a map and a checked flag
 * that CommandBarControl keeps in step with its item. ICommandController is the id-keyed registry
 * contract that CommandController implements.
 */
using System;
using System.Collections.Generic;
using DotSpatial.Controls;

namespace ZALRATIA.Core.XBar.Command
{
    /// <summary>
    /// 自定义Command：集合Form菜单工具栏命令的接口
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// 是否已经命令可用
        /// </summary>
        bool Enabled { get; set; }
        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="parameter"></param>
        void OnCreate(System.Object parameter);
        /// <summary>
        /// 执行
        /// </summary>
        void Execute();
    }

    /// <summary>
    /// ICommand的管理类
    /// </summary>
    public interface ICommandController
    {
        System.Collections.Generic.IDictionary<int, ZALRATIA.Core.XBar.CommandBars.CommandBarControl> GetCommandBarControlMap();
        System.Collections.Generic.IDictionary<int, ZALRATIA.Core.XBar.CommandBars.CommandBarControl> GetNullCommandBarControlMap();
        void AddCommandControl(int id, ZALRATIA.Core.XBar.CommandBars.CommandBarControl cmdcontrol);
        ZALRATIA.Core.XBar.CommandBars.CommandBarControl GetCommandControl(int id);
        /// <summary>
        /// In CommandController the command found for the id is returned whether or not it ran, and
        /// null for an unknown id.
        /// </summary>
        ICommand ExecuteCommand(int id);
        void UpdateToolCheckedState(int id);
        bool IsCommandBusy { get; set; }
        /// <summary>
        /// In CommandController this combines the map's busy flag with IsCommandBusy.
        /// </summary>
        bool IsBusy { get; }
        event CommandClickEventHandler OnCommandExecuteEvent;
        void LoadIcon(string path, int id);
        void LoadBitmap(string path, int id);
        void LoadIcon(System.Drawing.Icon icon, int id);
        void LoadBitmap(System.Drawing.Bitmap bitmap, int id);
    }
    /// <summary>
    /// Receives the id of the entry whose click was handled.
    /// </summary>
    public delegate void CommandClickEventHandler(int id);

    /// <summary>
    /// 自定义Tool工具：集合地图工具的接口
    /// </summary>
    public interface ITool : ICommand
    {
        /// <summary>
        /// 当前地图对象
        /// </summary>
        IMap Map { get; set; }
        /// <summary>
        /// 快捷键是否被选择
        /// </summary>
        bool IsChecked { get; set; }
    }

}
