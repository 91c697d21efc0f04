<!-- 楽天証券 勤務先のスタンドイン -->
<html><head><title>勤務先</title></head>
<body>
<form action="/AccountCreate/officeFormInput.do" method="post">
<select name="accountBean.jobDscrCd"><option value="11">営業<option value="12">事務<option value="13">技術</select><input type="text" name="accountBean.office"><input type="text" name="accountBean.post"><input type="text" name="accountBean.position"><input type="text" name="accountBean.busTelNo1"><input type="text" name="accountBean.busTelNo2"><input type="text" name="accountBean.busTelNo3">
<input type="radio" name="accountBean.contactPriority1" value="1">1 <input type="radio" name="accountBean.contactPriority1" value="2">2 <input type="radio" name="accountBean.contactPriority1" value="3">3 
<input type="radio" name="accountBean.contactPriority2" value="1">1 <input type="radio" name="accountBean.contactPriority2" value="2">2 <input type="radio" name="accountBean.contactPriority2" value="3">3 
<input type="radio" name="accountBean.contactPriority3" value="1">1 <input type="radio" name="accountBean.contactPriority3" value="2">2 <input type="radio" name="accountBean.contactPriority3" value="3">3 
<input type="submit" value="次へ">
</form>
</body></html>
