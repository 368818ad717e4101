' formdesigner.vbs: the designer's script; window is the main form
Sub window_load()
    window.Status = "脚本已加载"
End Sub

Sub ZoomOut()
    window.HandleCommand("zoomout")
End Sub
