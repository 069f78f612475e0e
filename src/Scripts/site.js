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
    var select = element && element.querySelector('select');
    if (select) {
        select.onchange = function () { chosen(select); };
        chosen(select);
    }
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

function reply(controller, commentId) {
    post('/' + controller + '/SubmitReply', { id: commentId, Name: document.getElementById('reply' + commentId).value }, function (r) {
        var item = document.createElement('li');
        if (r.result) item.innerHTML = r.result; else item.textContent = r.data || r.Name;
        document.getElementById('replies' + commentId).appendChild(item);
    });
}

function teacherSubjects(className) {
    post('/Teacher/getSubjectName', { Name: className }, function (r) { fill('stcSubjects', r.data); });
}

function findStudents(name) {
    post('/Teacher/getStudentsName', { Name: name, stcId: document.getElementById('STCID').value }, function (r) { fill('names', r.data); });
}

function myFunction(userId) {
    post('/Teacher/getStudent', { UserId: userId }, function (r) { fill('chosen', r.data); });
}

function addStudent() {
    post('/Teacher/AddSTCStudent', { member: document.getElementById('member').value, STCID: document.getElementById('STCID').value }, function () { location.reload(); });
}

function lectureDetail(lectId) {
    post('/Teacher/getLectureDetail', { lectId: lectId }, function (r) { document.getElementById('detail').textContent = r.Name + ': ' + r.Description; });
}

function findChildren(name) {
    post('/Parent/getChildren', { Name: name }, function (r) { fill('children', r.List); });
}
