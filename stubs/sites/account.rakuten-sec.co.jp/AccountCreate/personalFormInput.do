<!-- 楽天証券 お客様情報（２）のスタンドイン -->
<html><head><title>ご職業</title></head>
<body>
<form action="/AccountCreate/personalFormInput2.do" method="post">
<select name="accountBean.jobCode"><option value="01">会社員<option value="02">会社役員<option value="03">公務員<option value="04">自営業<option value="05">主婦<option value="06">学生<option value="07">無職</select>
<input type="submit" value="申込">
</form>
</body></html>
