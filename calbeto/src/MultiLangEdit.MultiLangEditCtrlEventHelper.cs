/*
 * Stores the multi-language edit control passed in at construction.
 */
using System;

public partial class MultiLangEditCtrlEventHelper : IDisposable
{
    private calbeto.MultiLangEditCtrl m_target;

    public MultiLangEditCtrlEventHelper(calbeto.MultiLangEditCtrl target)
    {
        this.m_target = target;
    }
}
