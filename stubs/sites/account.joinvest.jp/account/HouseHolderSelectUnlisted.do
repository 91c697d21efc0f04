<!-- ジョインベスト証券 世帯主選択のスタンドイン -->
<html><head><title>世帯主の選択</title></head>
<body>
<form action="ConfirmEntry.do" method="post"><input type="radio" name="householder" value="1">本人<input type="submit" value="次へ"></form>
</body></html>
