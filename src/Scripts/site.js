// Calls the site's JSON endpoints by POST and puts the HTML they return into the page.
function post(url, data, done) {
    fetch(url, { method: 'POST', body: new URLSearchParams(data) }).then(function (r) { return r.json(); }).then(done);
}

function fill(id, html) {
    var element = document.getElementById(id);
    if (element) element.innerHTML = html;
    return element;
}

// Browsers fire no click on an <option>: run the chosen option's onclick instead.
function chosen(select) {
    var option = select.options[select.selectedIndex];
    if (option && option.onclick) option.onclick();
}

function show(id, html) {
    var element = fill(id, html);
    if (element && element.querySelector('select')) chosen(element.querySelector('select'));
}

function check(url, data) {
    post(url, data, function (taken) { fill('check', taken ? 'That name is taken' : ''); });
}

function SubjectSelect(className) {
    post('/Admin/getSubjectName', { Name: className }, function (r) { show('subjects', r.html); });
}

function ChapterSelect(subjectId) {
    post('/Admin/getChapterName', { Name: document.getElementsByName('Class')[0].value, ID: subjectId }, function (r) { show('chapters', r.html); });
}

function MainTopicSelect(chapterId) {
    if (document.getElementById('topics')) post('/Admin/getMainTopic', { ID: chapterId }, function (r) { show('topics', r.html); });
}
