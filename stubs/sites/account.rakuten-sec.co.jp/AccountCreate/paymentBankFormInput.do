<!-- 楽天証券 お申込みサービスのスタンドイン -->
<html><head><title>お申込みサービス</title></head>
<body>
<form action="/AccountCreate/applicationServiceFormInput.do" method="post">
<input type="radio" name="accountBean.spaAccountCheck" value="1">開設する <input type="radio" name="accountBean.spaAccountCheck" value="0">開設しない 
<input type="submit" value="次へ">
</form>
</body></html>
