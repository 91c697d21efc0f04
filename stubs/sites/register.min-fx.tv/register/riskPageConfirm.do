<!-- みんなのFX 債権譲渡確認のスタンドイン -->
<html><head><title>債権譲渡に関するご確認</title></head>
<body>
<form action="accountOpenPersonal.do?firstMethod=add" method="post"><p>入力内容の確認</p><input type="submit" value="次へ進む"></form>
</body></html>
